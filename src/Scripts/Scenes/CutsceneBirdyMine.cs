using UnityEngine;

/// <summary>
/// Manages Birdy and two blockers in the mine. Start re-enables Birdy as a follower if she has
/// rejoined. If she is only waiting at the mine, Start places her and plays BirdyRejoins. Update
/// recomputes both blockers every frame from the flags.
/// </summary>
public class CutsceneBirdyMine : MonoBehaviour
{
    AnimationController controller;

    GameObject exitblocker;
    GameObject carblocker;

    void Start()
    {
        controller = gameObject.GetComponentInChildren<AnimationController>();

        exitblocker = GameObject.Find("Exit Blocker");
        carblocker = GameObject.Find("Car Blocker");

        if (Flags.BirdyHasRejoined)
        {
            Birdy.IsAvailable = true;
            Player.Birdy.Enabled = true;
            Player.Birdy.shouldFollow = true;
        }
        else if (Flags.BirdyAtMine)
        {
            Birdy.IsAvailable = true;
            Player.Birdy.Enabled = true;
            Player.Birdy.shouldFollow = false;
            BirdyRejoins();
        }


    }

    void Update()
    {
        // Both blockers are switched off first, so each frame's state follows only the flags
        // below.
        exitblocker.gameObject.SetActive(false);
        carblocker.gameObject.SetActive(false);
        if (Flags.BirdyAskedForHelp)
        {
            if (Flags.DropsyHasBirdysMom)
            {
                // Having the mom forces both flags true, which also makes the blocker test false.
                Flags.BirdyAtMine = Flags.BirdyHasRejoined = true;
            }

            // For example, with help asked, Birdy at the mine, no mom and the clown car held, both
            // blockers turn on. Without the car, only the exit blocker does.
            if (Flags.BirdyAtMine && !Flags.DropsyHasBirdysMom)
            {
                exitblocker.gameObject.SetActive(true);
                
                if (Flags.DropsyHasClownCar)
                {
                    carblocker.gameObject.SetActive(true);
                }
            }
        }


    }


    void BirdyRejoins()
    {
        AnimationManager birdyanim = Player.Birdy.GetComponent<AnimationManager>();

        // Birdy is placed at (-35, -55) facing left. Dropsy then walks to (-85, -60) facing right,
        // toward her.
        Player.Birdy.walker.SetDirection(Directions.Left);
        Player.Birdy.transform.position = new Vector3(-35, -55, 0);
        Player.Birdy.walker.Stop();

        CameraSystem.Follow(Player.Dropsy.transform, false);

        Director.Enqueue(
            
            Player.Dropsy.walker.ScriptWalkTo(-85, -60, Directions.Right),

            1.5,

            ScriptEvent.Do(() =>
            {
                birdyanim.PlayCustom("Help");
            }),

            Dialogue2.ScriptPlay("Birdy Mom", GameObject.Find("Birdy")),

            0.1,

            ScriptEvent.Do(() =>
            {
                
                // Setting this flag makes the next Start take the first branch instead of
                // replaying the cutscene.
                Flags.BirdyHasRejoined = true;
                Birdy.IsAvailable = true;
                Player.Birdy.Enabled = true;
                Player.Birdy.shouldFollow = true;
                birdyanim.StopCustom();
            }));



    }



}
