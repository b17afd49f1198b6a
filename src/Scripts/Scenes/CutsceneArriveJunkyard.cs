/*
 * Runs the junkyard arrival and departure cutscenes from story flags. Start caches the dad,
 * motorcycle and gate objects and closes the gate. On a reload partway through the story, it also
 * puts the actors where an earlier run of a cutscene left them. Update queues the arrival once dad
 * has gone back to work but has not yet arrived. After the rescue it queues the departure once
 * Dropsy passes x = 160. Each sequence sets its guard flag before queuing, so the per-frame check
 * cannot queue it twice. The queued script polls OpenGate and CloseGate until they report the gate
 * in place.
 */
using UnityEngine;

public class CutsceneArriveJunkyard : MonoBehaviour
{

    GameObject dad;
    Walker dadWalker;
    AnimationManager dadManager;

    Transform motorcycle;
    AnimationController motorcycleController;

    Transform gateSprite;

    /// <summary>
    /// Local positions of the gate sprite. Start uses the closed one, and the gate movers use both
    /// as their targets.
    /// </summary>
    Vector3 gateClosedPosition = new Vector3(0, 40, 0);
    Vector3 gateOpenPosition = new Vector3(-5, 110, 0);

    void Start()
    {
        dad = GameObject.Find("Dad");
        dadWalker = dad.GetComponent<Walker>();
        dadManager = dad.GetComponent<AnimationManager>();

        motorcycle = GameObject.Find("Motorcycle").transform;
        motorcycleController = motorcycle.GetComponentInChildren<AnimationController>();

        gateSprite = GameObject.Find("Gate Sprite").transform;
        // The sprite is reset to closed on every load, whatever JunkyardGateOpen holds.
        gateSprite.localPosition = gateClosedPosition;


        // The arrival has already played but the rescue has not. Dad goes back to (-125, -35),
        // where the arrival walks him, and the motorcycle goes to x 340, where the drive-in stops.
        if (Flags.DadArrivedAtJunkyard && !Flags.MousyRescued)
        {
            dad.transform.position = new Vector3(-125, -35, 0);
            dadWalker.SetDirection(Directions.Left);
            motorcycle.transform.position = new Vector3(340, -55, 1);
            motorcycle.transform.GetComponentInChildren<AnimationController>().Play("Idle Trailer");
        }

        // After the rescue and before leaving, the motorcycle sits at x 240 without its trailer.
        // Dad's animations switch from the work-sick set back to the plain ones.
        if (Flags.MousyRescued && !Flags.DadLeftJunkyard)
        {
            Flags.JunkyardGateOpen = true;

            motorcycle.transform.position = new Vector3(240, -55, 1);
            motorcycleController.flipped = false;
            motorcycleController.Play("Idle No Trailer");
            dad.transform.position = new Vector3(245, -70, 0);
            dadManager.IdleAnimation = "Idle";
            dadManager.WalkingAnimation = "Walk";
            dadManager.TalkingAnimation = "Talk";
        }

    }



    void Update()
    {
        if (Flags.DadGoneToWorkAgain && !Flags.DadArrivedAtJunkyard)
        {
            ArriveAtJunkyard();
        }

        else if (Flags.MousyRescued)
        {
            // Cleared every frame after the rescue, undoing the true value set at the end of the
            // arrival.
            Flags.JunkKingIsYelling = false;

            if (!Flags.DadLeftJunkyard)
            {
                // GoHome sets DadLeftJunkyard at once, so it is queued a single time even though
                // Dropsy stays past x 160.
                if (Player.Dropsy.transform.position.x > 160)
                    {GoHome();}

            }

        }
    }



    void ArriveAtJunkyard()
    {
        // Set before queuing so that Update's test fails on the next frame.
        Flags.DadArrivedAtJunkyard = true;
        Flags.TramAtJunkyard = true;
        Flags.JunkyardGateOpen = true;

        // Both players stay disabled during the drive-in and are re-enabled once the motorcycle
        // stops.
        Player.Dropsy.Enabled = false;
        Player.Eughh.Enabled = false;

        dadManager.WalkingAnimation = "Work Sick Walk";
        dadManager.TalkingAnimation = "Work Sick Talk";
        dadManager.IdleAnimation = "Work Sick Idle";


        CameraSystem.SnapTo(motorcycle.transform.position);

        Director.Enqueue(

            SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/motorcycle-loop"),
            3.0,

            ScriptEvent.Do(() =>
            {
                motorcycleController.Play("Dad Dropsy Work Slow");
            }),

            ScriptEvent.Repeat(() => 
            {
                // Moves left at 75 units per second, scaled by frame time, until x < 340. A
                // motorcycle starting 150 units right of that line takes about 2 s.
                motorcycle.transform.position += new Vector3(-75 * Time.deltaTime, 0, 0);
            }).Until(() => motorcycle.transform.position.x < 340),


            0.5f,

            ScriptEvent.Do(() =>
            {
                motorcycleController.Play("Idle Trailer");
                // Actors are placed relative to where the motorcycle actually stopped, which can
                // be a frame's step past 340.
                dad.transform.position = motorcycle.transform.position + new Vector3(-70, -5, 0);
                Player.Dropsy.transform.position = motorcycle.transform.position + new Vector3(75, -5, 0);
                Player.Dropsy.Enabled = true;
                Player.Eughh.transform.position = motorcycle.transform.position + new Vector3(75, -5, 0);
                Player.Eughh.Enabled = true;

                CameraSystem.panSpeed = CameraSystem.DefaultPanSpeed;
                CameraSystem.Follow(Player.Dropsy.transform, false);
            }),

            ScriptEvent.Do(() => { Player.Dropsy.walker.WalkTo(motorcycle.transform.position + new Vector3(-180, -20, 0), Directions.Left); }).Until(Player.Dropsy.walker.IsStopped),

            1f,

            ScriptEvent.Do(() =>
            {
                // Dropsy and Eughh walk at dad's speed until the final step calls UnmatchSpeed.
                Player.Dropsy.walker.MatchSpeed(dadWalker);
                Player.Eughh.walker.MatchSpeed(dadWalker);

                // The step ends when dad stops, even if Dropsy is still walking.
                dadWalker.WalkTo(183, -70, Directions.Left);
                Player.Dropsy.walker.WalkTo(220, -70, Directions.Left);
                
            }).Until(dadWalker.IsStopped),

            SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/mine and tram sounds/mine-dooropen"),


            ScriptEvent.WaitFor(OpenGate),

            0.2f,

            ScriptEvent.Do(() =>
            {
                // Dropsy threads two waypoints through the open gate. Dad ends at (-125, -35), the
                // spot Start restores on reload.
                Player.Dropsy.walker.Follow(new Vector2[] {new Vector2(170, -60), new Vector2(-68, -40)}, Directions.Left, null);
                dadWalker.WalkTo(-125, -35, Directions.Left);


            }).Until(dadWalker.IsStopped),

            SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/mine and tram sounds/mine-dooropen"),

            ScriptEvent.WaitFor(CloseGate),

            SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/misc new sounds/dadcough-inportapotty"),

            dadManager.ScriptedPlayCustom("Work Cough"),

            ScriptEvent.Do(() =>
            {
                Flags.JunkKingIsYelling = true;
                Player.Dropsy.walker.UnmatchSpeed();
                Player.Eughh.walker.UnmatchSpeed();
            })
            
            ,0.5f
        );
    }

    void GoHome()
    {
        Flags.DadLeftJunkyard = true;
         
        // GoHome is called while Dropsy is walking past x 160, so her walk is halted before the
        // script takes over.
        Player.Dropsy.walker.Stop();

        // Component lookups in these arguments run now, when Enqueue is called, not when each step
        // plays.
        Director.Enqueue(

            SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/misc new sounds/dadcough-inportapotty"),

            dad.GetComponentInChildren<AnimationManager>().ScriptedPlayCustom("Cough Bad"),

            SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/misc new sounds/dadcough-inportapotty"),


            2,

            Dialogue2.ScriptPlay("I Got Fired", dad),

            dad.GetComponentInChildren<Walker>().ScriptWalkTo(265, -63, Directions.Up),

            ScriptEvent.Do(() =>
            {
                // Followers are switched off so their scripted walks to (230, -64) are not
                // overridden.
                Player.Eughh.shouldFollow = false;
                Player.Mousy.shouldFollow = false;
                Player.Eughh.walker.WalkTo(230, -64, Directions.None);
                Player.Mousy.walker.WalkTo(230, -64, Directions.None);
            }),

            Player.Dropsy.walker.ScriptWalkTo(230, -63, Directions.Up),


            SoundPlayer.ScriptPlay("Audio/Sounds/World SFX/motorcycle"),

            ScriptEvent.Do(() =>
            {
                motorcycleController.Play("Dad Dropsy Start");
                // Dad is moved far from the scene rather than disabled.
                dad.transform.position = new Vector3(1000, 900, 0);

                Player.Dropsy.Enabled = false;
                Player.Eughh.Enabled = false;
                Player.Mousy.Enabled = false;
                Player.Birdy.Enabled = false;

            }),

            0.5f,

            ScriptEvent.Repeat(() =>
            {
                // Moves right at 75 units per second until x > 440. From x 240, the post-rescue
                // spot, that is 200 units, or about 2.7 s.
                motorcycle.transform.position += new Vector3(75 * Time.deltaTime, 0, 0);
            }).Until(() => motorcycle.transform.position.x > 440),

            0.01f,

            ScriptEvent.Do(() => SceneBridge.ChangeToScene("City Main"))
    );
    }



    bool OpenGate()
    {
        // Returns false each frame until the gate is within 1 unit of the target, then snaps it
        // and reports done. Closed to open is (-5, 70), about 70.2 units, so opening at 20 per
        // second takes about 3.5 s.
        gateSprite.localPosition = Vector3.MoveTowards(gateSprite.localPosition, gateOpenPosition, 20 * Time.deltaTime);

        if (Vector3.Distance(gateSprite.localPosition, gateOpenPosition) < 1)
        {
            gateSprite.localPosition = gateOpenPosition;
            Flags.JunkyardGateOpen = true;
            return true;
        }

        return false;
    }

    bool CloseGate()
    {
        // Closing runs at 40 units per second, so the same 70.2 units take about 1.75 s.
        gateSprite.localPosition = Vector3.MoveTowards(gateSprite.localPosition, gateClosedPosition, 40 * Time.deltaTime);

        if (Vector3.Distance(gateSprite.localPosition, gateClosedPosition) < 1)
        {
            gateSprite.localPosition = gateClosedPosition;
            Flags.JunkyardGateOpen = false;
            return true;
        }

        return false;
    }






}
