/*
 * Types full_str out onto this object's TextMesh one character every speed frames; MakeClear
 * restarts from empty.
 */
using UnityEngine;

public class TextBehav: MonoBehaviour
{
    int cnt;
    int frame_cnt;
    public string full_str = "huinya huinya huinya huinya \n huinya huinya huinya huinya";
    string cur_str = string.Empty;
    public int speed = 3;
    // Use this for initialization
    void Start()
    {

    }

    public void MakeClear()
    {
        cur_str = string.Empty;
        cnt = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
        var t = (TextMesh)(GetComponent("TextMesh"));
        // Text is shown before appending, so the display trails cur_str by one frame.
        t.text = cur_str;

        frame_cnt++;
        if (cnt < full_str.Length)
        {
            // With speed 3, characters are added on frames 3, 6, 9; speed must be positive, since
            // modulo by zero throws.
            if (frame_cnt % speed == 0)
            {
                cur_str += full_str[cnt];
                cnt++;
            }
        }
    }
}
