/*
 * Shows a red error message that fades out over about 100 frames after changeFlag. Start sets the
 * flag with alpha 0, so the first frame hides the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class errorLabelScript : MonoBehaviour {
    public Text Qtext;
    bool a_flag;
    float a_color;
	// Use this for initialization
	void Start () {
        a_flag = true;
        a_color = 0;
    }
    public void changeFlag(string text)
    {
        a_flag = true;
        a_color = 1;
        Qtext.text = text;
    }
	// Update is called once per frame
	void Update () {

        if(a_flag){
            Qtext.color = new Vector4(255, 0, 0, a_color);
            a_color -= 0.01f;
            if (a_color < 0) { 
                a_color = 0;
                a_flag = false;
            }
        }

    }
}
