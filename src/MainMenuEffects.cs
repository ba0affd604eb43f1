/*
 * Animates the main menu buttons and runs the exit dialog. Start slides Play, More and RateUs into
 * place. Escape drops MainBox in, shrinks the three buttons and sets btnPress. While btnPress is
 * set, playGame, moreFun and rateUs do nothing. nofunc reverses this and starts a looping pulse on
 * Play, while yesfunc quits.
 */
using UnityEngine;

public class MainMenuEffects : MonoBehaviour
{
    bool btnPress;
    // Use this for initialization
    void Start()
    {
        btnPress = false;
        // Each button waits 1.0s, then eases to its spot with an elastic overshoot.
        iTween.MoveTo(GameObject.Find("Play"), iTween.Hash("x", -1.8f, "y", -0.91f, "time", 0.7f, "delay", 1.0f, "easetype", iTween.EaseType.easeOutElastic));
        iTween.MoveTo(GameObject.Find("More"), iTween.Hash("x", -1.7f, "y", -1.43f, "time", 1.0f, "delay", 1.0f, "easetype", iTween.EaseType.easeOutElastic));
        iTween.MoveTo(GameObject.Find("RateUs"), iTween.Hash("x", -1.47f, "y", -1.96f, "time", 1.0f, "delay", 1.0f, "easetype", iTween.EaseType.easeOutElastic));

    }

    // Update is called once per frame
    void Update()
    {

        // GetKey is true on every frame the key is held, so these tweens are issued again each of
        // those frames.
        if (Input.GetKey(KeyCode.Escape))
        {
            iTween.MoveTo(GameObject.Find("MainBox"), iTween.Hash("y", -0.11f, "time", 1.0f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBounce));
            // Blocks the button handlers below until nofunc clears the flag.
            btnPress = true;
            iTween.ScaleTo(GameObject.Find("Play"), iTween.Hash("x", 0.0f, "y", 0.0f, "time", 0.1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(GameObject.Find("More"), iTween.Hash("x", 0.0f, "y", 0.0f, "time", 0.1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(GameObject.Find("RateUs"), iTween.Hash("x", 0.0f, "y", 0.0f, "time", 0.1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        }

       
    }

    void playGame()
    {
        if (!btnPress)
        {
                        Application.LoadLevel("2Levels");
        }
    }

    void moreFun()
    {
        if (!btnPress)
        {
            TsAdsManager.LoadMoreFun();
        }
    }
    void yesfunc()
    {
        Application.Quit();
    }
    void nofunc()
    {

        btnPress = false;
        iTween.MoveTo(GameObject.Find("MainBox"), iTween.Hash("y", 10.0f, "time", 1.0f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        // scalebtn runs only after this tween ends, about 1.1s later (1.0s delay plus 0.1s).
        iTween.ScaleTo(GameObject.Find("Play"), iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.1f, "delay", 1.0f, "easetype", iTween.EaseType.linear, "oncomplete", "scalebtn", "oncompletetarget", this.gameObject));

        iTween.ScaleTo(GameObject.Find("More"), iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.1f, "delay", 1.0f, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(GameObject.Find("RateUs"), iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.1f, "delay", 1.0f, "easetype", iTween.EaseType.linear));
    }

    void scalebtn()
    {
        // Play pulses between its scale and 1.1 in a ping-pong loop with no set end.
        iTween.ScaleTo(GameObject.Find("Play"), iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "loopType", iTween.LoopType.pingPong));
    }
    void rateUs()
    {
        if (!btnPress)
        {
            TsAdsManager.RateUs();
        }
    }
}
