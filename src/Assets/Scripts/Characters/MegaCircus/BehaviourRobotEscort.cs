/*
 * Escorts Dropsy to the megacircus tent on opening night and animates the scenery as he passes.
 * Each frame it removes itself outside opening night or during a police chase. Otherwise it moves
 * the snack ride, starts the one-time lead-to-tent sequence, and has the reporter and the afros
 * react when Dropsy crosses set x positions.
 */
using UnityEngine;

public class BehaviourRobotEscort : MonoBehaviour
{
    private Walker walker;
    private AnimationManager manager;
    public GameObject reporter;
    public GameObject afros;
    public Transform snackride;
    private bool gonetotent = false;
    private bool snackfall = false;

    /// <summary>
    /// Both targets are local positions of snackride: 200 units up, and 200 down for the fall.
    /// </summary>
    Vector3 rideUpPosition = new Vector3(0, 200, 0);
    Vector3 rideDownPosition = new Vector3(0, -200, 0);

    private void Start()
    {
        this.walker = this.GetComponent<Walker>();
        this.manager = this.GetComponent<AnimationManager>();
    }

    void Update()
    {
        if (!Flags.OpeningNight || Flags.PoliceChase)
        {
            Destroy(this.gameObject);
            return;
        }

        // The ride climbs at 50 units per second until it nears the top. After that it drops at
        // 300 units per second.
        snackride.localPosition = snackfall ?
              Vector3.MoveTowards(snackride.localPosition, rideDownPosition, 300 * Time.deltaTime) :
              Vector3.MoveTowards(snackride.localPosition, rideUpPosition, 50 * Time.deltaTime);

        // Once the ride is within one unit of the top, snackfall flips and stays true. The next
        // frame pulls the ride out of range, so "Fall" is triggered on reaching the top.
        if (Vector3.Distance(snackride.localPosition, rideUpPosition) < 1f)
        {
            snackfall = true;
            GameObject.Find("Snack Ride").GetComponent<AnimationController>().Play("Fall");
        }

        // The gonetotent flag limits this to a single call, so the escort sequence is queued only
        // once.
        if (!Flags.PoliceChase && Flags.OpeningNight && !gonetotent)
            LeadDropsyToTent();

        // Walking right, Dropsy crosses -230 before -130, so the afros turn first. Both Play calls
        // repeat every frame while he is past a threshold.
        if (Player.Dropsy.transform.position.x > -130)
        {
            reporter.GetComponent<AnimationController>().Play("Shocked");
        }
        if (Player.Dropsy.transform.position.x > -230)
        {
            afros.GetComponent<AnimationController>().Play("Turn");
        }
    }

    private void LeadDropsyToTent()
    {
        this.transform.position = new Vector3(-370f, -20);
        Player.Dropsy.walker.Stop();
        CameraSystem.Follow(Player.Dropsy.transform);
        Vector2[] path = new Vector2[] { new Vector2(-270f, -50), new Vector2(-100f, -30), new Vector2(70f, -60), new Vector2(430f, -30) };
        // Matching speeds keeps Dropsy and the robot moving together along the same four-point
        // path.
        Player.Dropsy.walker.MatchSpeed(this.walker);
        // The follow step lasts until Dropsy's walker stops, and only then does the fade out and
        // scene change to the megacircus at night run.
        Director.Enqueue(ScriptEvent.Do(() =>
        {
            this.walker.Follow(path);
            Player.Dropsy.walker.Follow(path);
        }).Until(Player.Dropsy.walker.IsStopped),
        2,
        ScreenFader.ScriptFadeOut(),
        2,
        ScriptEvent.Do(() =>{
            SceneBridge.ChangeToScene("Snack Cake Complex Megacircus");
            Clock.SkipForwardTo(TimeOfDay.Night);
        }),
        ScreenFader.ScriptFadeIn(),
        1);
        gonetotent = true;
    }
}
