/*
 * Plays the scene in which goons bang on the door and then catch Dropsy. Awake looks up the door,
 * the blocker, the overlay and the ant, cop and robot objects by name, so they must already exist
 * in the scene. Each frame, Update keeps the blocker and overlay in opposite states tied to
 * Director.BlockControl. While Flags.BangingAtDoor is set, it repeats the knock sound and bang
 * animation, and once Dropsy passes x 700 it calls Busted. Busted clears the flag and hands
 * Director one long queue of walks, pauses and dialogue that ends by restoring the followers and
 * setting the ant flags.
 */
using UnityEngine;


// BANGING AT DOOR
public class CutsceneBusted : MonoBehaviour
{
    // nodes
    GameObject ant;
    Transform cop;
    Transform robot;
    Transform robotchest;
    AnimationController doorController;

    public AudioClip doorknock;

    /// <summary>
    /// Seconds until the next knock; starting at zero makes the first knock sound on the first
    /// banging frame.
    /// </summary>
    float knockTimer = 0.0f;

    // doorblocker prevents entry
    GameObject doorBlocker;
    /// <summary>
    /// Shown only while Director.BlockControl is set, the reverse of doorBlocker.
    /// </summary>
    GameObject doorOverlay;

    void Awake()
    {
        doorController = GameObject.Find("Door to Main Ring").GetComponent<AnimationController>();
        doorBlocker = GameObject.Find("Door Blocker");
        doorOverlay = GameObject.Find("Door Overlay");

        ant = GameObject.Find("Ant");
        cop = GameObject.Find("Cop").transform;
        robot = GameObject.Find("Robot Guard").transform;
        robotchest = GameObject.Find("Robot Chest").transform;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Both are set every frame, so they swap back as soon as the director releases control.
        doorBlocker.SetActive(!Director.BlockControl);
        doorOverlay.SetActive(Director.BlockControl);

        if (Flags.BangingAtDoor)
        {
            // The timer is reset to 3 when it runs out and then drops by frame time, so knocks
            // sound at about 0, 3, 6 seconds and so on.
            if (knockTimer <= 0.0f)
            {
                knockTimer = 3.0f;
                SoundPlayer.PlayClip(doorknock);
            }

            knockTimer -= Time.deltaTime;

            doorController.Play("Bang");

            // Because Busted clears BangingAtDoor, this branch is skipped on later frames and the
            // bust starts only once.
            if (Player.Dropsy.transform.position.x > 700)
            {
                Busted();
            }
        }
    }

    void Busted()
    {
        // Clearing BangingAtDoor here stops Update from reaching Busted again on the next frame.
        Flags.SkyscraperDoorsUnlocked = false;
        Flags.BangingAtDoor = false;

        var dropsy = Player.Dropsy;

        var copManager = cop.GetComponent<AnimationManager>();
        var copWalker = cop.GetComponent<Walker>();
        var copRenderer = cop.GetComponentInChildren<SpriteRenderer>();

        var robotWalker = robot.GetComponent<Walker>();

        var robochest = GameObject.Find("Robot Chest");
        var chestController = robochest.GetComponent<AnimationController>();

        var antManager = ant.GetComponent<AnimationManager>();
        var antWalker = ant.GetComponent<Walker>();

        // The ant uses the suit animations for the rest of the scene.
        antManager.IdleAnimation = "Idle Suit";
        antManager.WalkingAnimation = "Walk Suit";
        antManager.TalkingAnimation = "Talk Suit";
        // Director runs these entries in order, and the plain numbers between them are pauses in
        // seconds.
        Director.Enqueue(

            // WALK TO DOOR
            dropsy.walker.ScriptWalkTo(710, 15),

            // COP BUSTS IN
            ScriptEvent.Do(() =>
            {
                doorController.Play("Open");
                // The cop is placed at the door, to the right of Dropsy's stop at x 710, and faces
                // left toward him.
                cop.transform.position = new Vector3(777, 26, 0);
                copWalker.SetDirection(Directions.Left);
                copManager.IdleAnimation = "Bust In";
                copManager.WalkingAnimation = "Sprint";
                SoundPlayer.Play("Audio/Sounds/Characters/People Speech/man-yell-loop");

                // dropsy is scared and stunned
                dropsy.walker.Stop();
                dropsy.manager.StopCustom();
                dropsy.manager.FaceRight();
                SoundPlayer.Play("Audio/Sounds/Dropsy/scared-1");
                Player.Dropsy.manager.PlayCustom("Scared");

                // The followers stop following and move off to the left, so they stay clear while
                // the cop acts.
                Player.Eughh.shouldFollow = false;
                Player.Eughh.walker.WalkTo(600, 5, Directions.Right);

                Player.Mousy.shouldFollow = false;
                Player.Mousy.walker.WalkTo(580, 0, Directions.Right);
            }),

            // COP TACKLES DROPSY
            1f,

            copWalker.ScriptWalkTo(710, 15, Directions.None, () =>
            {
                // When the cop reaches Dropsy, his sprite is hidden and Dropsy is moved back to x
                // 670 playing Tackled, so the two read as one tackle pose; the cop's renderer is
                // turned back on when the goons leave.
                copRenderer.enabled = false;

                dropsy.transform.position = new Vector3(670, 15, 0);
                dropsy.walker.Stop();
                dropsy.controller.FaceLeft();
                dropsy.manager.PlayCustom("Tackled");
            }),

            3f,

            ScriptEvent.Do(() =>
            {
                antWalker.WalkTo(730, 20);
                robotWalker.WalkTo(770, 10, Directions.DownLeft);
            }),

            5f,

            ScriptEvent.Do(() =>
                {
                    SoundPlayer.Play("Audio/Sounds/Characters/People Speech/ant-3");
                    CameraSystem.Follow(ant.transform); }),

                Dialogue2.ScriptPlay
                    ("Caught Dropsy", ant),

            1f,

            ScriptEvent.Do(() =>
            {
                SoundPlayer.Play("Audio/Sounds/Characters/People Speech/ant-4");
            }),

            Dialogue2.ScriptPlay
                ("Cake", ant),

            ScriptEvent.Do(() =>
                {
                    // This step holds until the chest animation has finished, and Finally then
                    // closes the closeup window.
                    chestController.Play("Idle"); CloseupWindow.Show(robochest.transform);
                })
                .Until(chestController.HasFinished)
                .Finally(() =>
                    {CloseupWindow.Close();}),

            3f,

            // ANT PONDERS
            antManager.ScriptedPlayCustom("Ponder"),

            antWalker.ScriptWalkTo(490, 20),
            antManager.ScriptedPlayCustom("Ponder"),

            2f,

            ScriptEvent.Do(() =>
            {
                SoundPlayer.Play("Audio/Sounds/Characters/People Speech/ant-1");
                ant.GetComponent<Walker>().SetDirection(Directions.Right);
            }),

            Dialogue2.ScriptPlay
                ("Dad Sick", ant),

            1f,

            ant.GetComponent<AnimationManager>().ScriptedPlayCustom("Ponder"),

            2f,

            ScriptEvent.Do(() =>
            {
                SoundPlayer.Play("Audio/Sounds/Characters/People Speech/ant-2");
            }),

            Dialogue2.ScriptPlay
                ("Idea", ant),

            1f,

            // GOONS LEAVE
            ant.GetComponent<Walker>().ScriptWalkTo(730, 20),

            0.1f,

            ScriptEvent.Do(() =>
            {
                SoundPlayer.Play("Audio/Sounds/Characters/People Speech/ant-2");
            }),

            Dialogue2.ScriptPlay
                ("Send Away Goons", ant),

            2f,

            ScriptEvent.Do(() =>
            {
                // Dropsy turns right, stunned, to watch. The cop swaps Sprint for a normal walk,
                // and he and the robot head off right to x 900.
                dropsy.walker.SetDirection(Directions.Right);
                dropsy.controller.FaceRight();
                dropsy.manager.PlayCustom("Stunned");

                copRenderer.enabled = true;
                copManager.WalkingAnimation = "Walk";
                copWalker.WalkTo(900, 10);
                robotWalker.WalkTo(900, 10);
                antWalker.SetDirection(Directions.Left);

                SoundPlayer.Play("Audio/Sounds/Characters/People Speech/ant-1");
            }),

            1f,

            Dialogue2.ScriptPlay
                ("Come To Skyscraper", ant),

            1f,

            ScriptEvent.Do(() =>
            {
                // Queues the world map to show the factory marker.
                WorldMap.EnqueueShowPoint("Snack Cake Co Marker");
            }),

            1f,

            ScriptEvent.Do(() =>
            {
                SoundPlayer.Play("Audio/Sounds/Characters/People Speech/ant-2");
            }),

            Dialogue2.ScriptPlay
                ("Talk To Receptionist", ant),

            1f,

            antWalker.ScriptWalkTo(900, 1),

            ScriptEvent.Do(() =>
            {
                // The final step hands the camera back to Dropsy, sets all four ant flags together
                // and lets both followers follow again.
                dropsy.manager.StopCustom();

                CameraSystem.Follow(dropsy.transform);
                Flags.AntInvitedDropsy = true;
                Flags.AntSeenAtObelisks = true;
                Flags.AntWalkedToObelisks = true;
                Flags.AntWalkedToPlains = true;
                Player.Eughh.shouldFollow = true;
                Player.Mousy.shouldFollow = true;
            })

        );
    }
}
