/*
 * Scrolls the credits up and drifts the ship each frame, then returns to the title once the
 * credits pass y 4000. Start finds both objects and disables Dropsy. At 32 units a second, credits
 * starting at y 0 pass 4000 after about 125 seconds. The exit flag makes the fade, music fade-out
 * and restart get queued only once.
 */
using UnityEngine;

public class CutsceneCredits : MonoBehaviour
{
    Transform credits;
    Transform ship;

    bool exit = false;

    void Start()
    {
        credits = GameObject.Find("Credits").transform;
        ship = GameObject.Find("Ship").transform;

        Player.Dropsy.Enabled = false;
        exit = false;
    }

    // Update is called once per frame
    void Update()
    {
        credits.transform.position = new Vector3(0, credits.transform.position.y + Time.deltaTime * 32, 0);

        if (credits.transform.position.y > 4000 && !exit)
        {
            exit = true;
            Director.Enqueue(

                ScreenFader.ScriptFadeOut(),
                9,
                ScriptEvent.Do(()=>
                    {
                        MusicPlayer.FadeOut = true;
                    }),
                3,
                ScriptEvent.Do(OptionsWindow.RestartGame));
                // return to title screen
        }

        ship.transform.position = new Vector3(ship.transform.position.x + Time.deltaTime * 2f, ship.transform.position.y - Time.deltaTime * 1f, 1 * Time.deltaTime);
    }
}
