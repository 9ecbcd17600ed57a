/*
 * Darkens the scene in and out with a black sprite and the Canvas group's alpha, which move in
 * opposite directions. Start begins a fade-in from full black. setScene stops it, resets the frame
 * count and records the scene to load when the fade-out ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class fadeInOut_sceneGame : MonoBehaviour {
    int fadeCount;
    float fadeRate;
    bool flag_fadeOut;
    GameObject background_fade;
    GameObject canvas_owner;
    bool flag_fadeIn;
    string scene_name = string.Empty;

    // Use this for initialization
    void Start () {

        this.fadeCount = 0;
        this.fadeRate = 1;
        this.flag_fadeOut = false;

        this.background_fade = GameObject.Find("background_fade");
        this.canvas_owner = GameObject.Find("Canvas");

        this.flag_fadeIn = true;
    }

    //シーン変更処理
    public void setScene(string sceneName)
    {
        this.flag_fadeIn = false;
        this.flag_fadeOut = true;
        this.fadeCount = 0;
        this.scene_name = sceneName;
    }

    // Update is called once per frame
    void Update () {

        if(this.flag_fadeIn)
        {
            this.background_fade.GetComponent<SpriteRenderer>().color = new Vector4(0, 0, 0, this.fadeRate);
            this.canvas_owner.GetComponent<CanvasGroup>().alpha = 1 - this.fadeRate;

            // Clamped at 0 after about 100 frames, but fadeCount keeps the fade-in running until
            // 300.
            this.fadeRate-=0.01f;
            if(fadeRate<0)
            {
                this.fadeRate = 0;
            }
            this.fadeCount++;
            if (this.fadeCount == 300)
            {
                this.flag_fadeIn = false;
            }
        }
        if (this.flag_fadeOut)
        {
            this.background_fade.GetComponent<SpriteRenderer>().color = new Vector4(0, 0, 0, this.fadeRate);
            this.canvas_owner.GetComponent<CanvasGroup>().alpha = 1 - this.fadeRate;

            // Rises from wherever fadeRate stands, e.g. 0.4 if setScene came mid-fade-in.
            // LoadScene fires on the 300th fade-out frame whatever the alpha is.
            this.fadeRate+=0.01f;
            if (this.fadeRate > 1)
            {
                this.fadeRate=1;
            }

            this.fadeCount++;
            if (this.fadeCount == 300)
            {
                this.flag_fadeOut = false;
                this.flag_fadeIn = true;
                SceneManager.LoadScene(this.scene_name);
            }
        }

    }
}
