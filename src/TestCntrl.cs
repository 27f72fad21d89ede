using UnityEngine;

/// <summary>
/// The tutorial's stages. Each stage's message is typed by the TextBehav on this object, and playF
/// is set once the TextMesh shows it all. After the last one the tutorial is passed.
/// </summary>
public class TestCntrl : MonoBehaviour {

	public bool firstM = true;
	public bool secondM;
	public bool thirdM;
	public bool fourthM;
	public bool fifthM;
	public bool sixthM;
	public bool playF;
	public string[] messages;
	int stage = -1;

	void Update () {
		bool[] stages = {firstM, secondM, thirdM, fourthM, fifthM, sixthM};
		int cur = System.Array.IndexOf (stages, true);
		TextBehav text = (TextBehav)GetComponent ("TextBehav");
		if (cur != stage) {
			stage = cur;
			text.full_str = messages[cur];
			text.MakeClear ();
		}
		TextMesh t = (TextMesh)GetComponent ("TextMesh");
		if (!playF && t.text == messages[cur]) {
			playF = true;
			if (sixthM && PlayerPrefs.GetInt ("istut") < 1) {
				PlayerPrefs.SetInt ("istut", 1);
			}
		}
	}
}
