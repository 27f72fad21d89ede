/*
 * Spins a cube every frame and draws four stacked buttons; clicking one sets the cube's material
 * texture to what an ImageProcess call returns for tex.
 */
using UnityEngine;

public class Example : MonoBehaviour {

    public Texture2D tex;
    public GameObject cube;

    // Update is called once per frame
    void Update () {
        cube.transform.Rotate (Vector3.up);
    }

    void OnGUI() {
        // Each button is 22 pixels tall and placed by its index, so the fourth starts at y = 2 +
        // 3*22 = 68.
        if (GUI.Button (new Rect (2, 2, 200, 22), "Grayscale")) {
            cube.renderer.material.mainTexture = ImageProcess.SetGrayscale (tex);
        }
        
        if (GUI.Button (new Rect (2, 2+1*22, 200, 22), "Negative")) {
            cube.renderer.material.mainTexture = ImageProcess.SetNegative (tex);
        }
        
        if (GUI.Button (new Rect (2, 2+2*22, 200, 22), "Pixelate")) {
            cube.renderer.material.mainTexture = ImageProcess.SetPixelate (tex,10);
        }
        
        if (GUI.Button (new Rect (2, 2+3*22, 200, 22), "Sepia")) {
            cube.renderer.material.mainTexture = ImageProcess.SetSepia (tex);
        }
    }

}
