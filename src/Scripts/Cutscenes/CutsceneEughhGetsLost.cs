/*
 * Plays the night scene in which Eughh wanders off and falls into the snack cake factory. At night
 * with control free, Awake removes the Ant unless every training and Birdy's mom requirement is
 * met and Eughh is not yet lost. Update starts Play once those same conditions hold. Play sets
 * EughhGotLost at once, then queues a chain that crosses three scene changes. Locals such as
 * dogwalker, dogfall and tram start null and are filled by earlier steps after each scene loads,
 * so later steps rely on that order.
 */
using UnityEngine;

// Eughh gets lost
public class CutsceneEughhGetsLost : MonoBehaviour
{
    void Awake()
    {
        // The Ant is destroyed if any requirement is missing or Eughh is already lost.
        if (Clock.CurrentTime == TimeOfDay.Night && !Director.BlockControl)
        {
            if (Flags.DropsyIsTired || !Flags.TrainedEughh || !Flags.TrainedMousy || !Flags.TrainedBirdy
                || !Flags.DropsyHasBirdysMom || Flags.EughhGotLost || Director.BlockControl)

            {
                Destroy(GameObject.Find("Ant"));
            }
        }
    }

    void Update()
    {
        // These are the same conditions Awake checks, inverted.
        if (!Flags.DropsyIsTired && Flags.TrainedEughh && Flags.TrainedMousy && Flags.TrainedBirdy
                && Flags.DropsyHasBirdysMom && !Flags.EughhGotLost && !Director.BlockControl)
        {
            Play();
        }
    }

    void Play()
    {
        // Set before queueing, so the next Update does not start Play again.
        Flags.EughhGotLost = true;
        Flags.TramAtJunkyard = false;
        Player.Eughh.shouldFollow = false;

        Player.Mousy.Enabled = Player.Eughh.Enabled = Player.Birdy.Enabled = false;
        Player.Eughh.transform.position = new Vector3(186, -100, 0);
        CameraSystem.Follow(Player.Eughh.transform);

        AnimationController botController = null;

        Transform tram = null;

        Walker dogwalker = null;
        AnimationManager dogmanager = null;
        Transform dogfall = null;

        // The ant's walk-to point is read now, while this scene is loaded; the last step reuses it
        // to place Dropsy after the final scene change.
        var antPos = GameObject.Find("Ant").transform.FindChild("WalkToPoint").position;

        CameraSystem.Follow(Player.Dropsy.transform);

        // Both clips are loaded once here and captured by the sniff steps below.
        var sniff = Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/eughh-sniff");
        var sniffpee = Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/eughh-sniff-pee");

        Director.Enqueue(
            Player.Dropsy.walker.ScriptWalkTo(antPos),
            1,

            /// "Where are your companions?"
            Dialogue2.ScriptPlay
                ("Where Are Your Companions?", GameObject.Find("Ant")),

            0.5,

            Player.Dropsy.walker.ScriptTurnTo(Directions.DownLeft),
            1.0,

            Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight),
            1.0,

            Player.Dropsy.walker.ScriptTurnTo(Directions.Left),
            0.1,

            // FADE AND CHANGE SCENE

            ScreenFader.ScriptFadeOut(),
            2,

            ScriptEvent.Do(() =>
            {
                SceneBridge.ChangeToScene("Snack Cake Factory Facade");
            }),

            0.1,


            ScreenFader.ScriptFadeIn(),


            ScriptEvent.Do(() =>
            {
                Player.Dropsy.Enabled = Player.Mousy.Enabled = Player.Birdy.Enabled = false;
                Eughh.IsAvailable = true;
                Player.Eughh.Enabled = true;
                Player.Eughh.shouldFollow = false;

                Player.Eughh.transform.position = new Vector3(180, -100, 0);

                CameraSystem.Follow(Player.Eughh.transform);

                // These captured locals are assigned only now, after the facade scene has loaded,
                // because every step below uses them.
                dogwalker = Player.Eughh.walker;
                dogmanager = Player.Eughh.manager;
                dogfall = GameObject.Find("Dogfall").transform;
                // Dogfall is parked at y 500 and shown; it is moved onto Eughh only when he falls.
                dogfall.position = new Vector3(0, 500, 0);
                dogfall.GetComponent<SpriteRenderer>().enabled = true;

                botController = GameObject.Find("Hydrant Bot").GetComponentInChildren<AnimationController>();

                GameObject.Find("Stairs Dropsy Obstacle").SetActive(false);
            }),

            1.0,

            ScriptEvent.Do(() =>
            // Eughh runs around smelling at things
            {
                // Each sniff step holds until Eughh has stopped at his point and the sniff
                // animation has repeated more than once.
                dogwalker.WalkTo(120, -90, Directions.None, () =>
                    {
                        dogmanager.PlayCustom("Sniff");
                        SoundPlayer.PlayClip(sniff);
                    });})

                .Until(() =>

                    dogwalker.IsStopped()
                    && dogmanager.controller.repeatCount > 1),

            ScriptEvent.Do(() =>

            {
                dogwalker.WalkTo(-70, -90, Directions.None, () =>
                    {
                        dogmanager.PlayCustom("Sniff");
                        SoundPlayer.PlayClip(sniff);
                    });})

                .Until(() => dogwalker.IsStopped() && dogmanager.controller.repeatCount > 1),

            ScriptEvent.Do(() =>

            {
                dogwalker.WalkTo(70, 43, Directions.None, () =>
                    {
                        dogmanager.PlayCustom("Sniff");
                        SoundPlayer.PlayClip(sniff);
                    });})

                .Until(() => dogwalker.IsStopped() && dogmanager.controller.repeatCount > 1),

            ScriptEvent.Do(() =>

            {
                // The last stop plays Pee instead, and this step ends as soon as Eughh stops.
                dogwalker.WalkTo(120, 43, Directions.None, () =>
                    {
                        dogmanager.PlayCustom("Pee");
                        SoundPlayer.PlayClip(sniffpee);
                    });})

                .Until(() => dogwalker.IsStopped()),

            2,

            ScriptEvent.Do(()=>
                      botController.Play("Short Out")).Until(()=>botController.stripIndex > 10),

            /// he falls down
            ScriptEvent.Do(() =>
                      // eughh falls into the factory down a small hole
                      {
                          // Dogfall takes Eughh's place and Eughh is hidden. ThenRepeat then moves
                          // it down 70 units a second until its y drops below -52.
                          dogfall.position = Player.Eughh.transform.position;
                          Player.Eughh.Enabled = false;
                          dogfall.GetComponent<AnimationController>().Restart();
                              }).ThenRepeat(
                                  () => {
                                  dogfall.position = new Vector3(dogfall.transform.position.x, dogfall.transform.position.y - (Time.deltaTime * 70), dogfall.transform.position.z);
                              })
                            .Until(()=>dogfall.position.y < -52),

            ScreenFader.ScriptFadeOut(),
            2,

            ScreenFader.ScriptFadeIn(),
            // changes scene

            ScriptEvent.Do(() =>
            {
                Player.Eughh.Enabled = false;
                Eughh.IsAvailable = false;
                // BlockPlacement stays set until the final step, after the party has been
                // positioned by hand.
                SceneBridge.BlockPlacement = true;
                SceneBridge.ChangeToScene("Snack Cake Factory");
            }),

            ScriptEvent.Do(
                               () =>
            {
                Player.Dropsy.Enabled = Player.Mousy.Enabled = Player.Birdy.Enabled = Player.Eughh.Enabled = false;

                // Dogfall is looked up again because the factory scene has its own object.
                dogfall = GameObject.Find("Dogfall").transform;

                CameraSystem.SnapTo(dogfall.position);
                CameraSystem.Follow(dogfall);

            }),

            /// falls down to other part of snack cake factory
            1,

            ScriptEvent.Repeat(() =>
            {
                // Here it falls at 80 units a second until y is below -128.
                dogfall.position = new Vector3(dogfall.transform.position.x, dogfall.transform.position.y - (Time.deltaTime * 80), dogfall.transform.position.z);


            }).Until(() => dogfall.position.y < -128),



            /// tram leaves

            ScriptEvent.Do(
                                  () =>
            {
                // The tram is found in this scene, then slides left at 50 units a second until x
                // is below -660.
                tram = GameObject.Find("Tram").transform;
                SoundPlayer.Play("Audio/Sounds/new sounds/mine and tram sounds/snack-cake-tram-leave");
            }).ThenRepeat(
                () => {
                tram.position = new Vector3(tram.position.x - (Time.deltaTime * 50), tram.position.y, tram.position.z);

            }).Until(() => tram.position.x < -660),

            ScreenFader.ScriptFadeOut(),
            2,

            ScreenFader.ScriptFadeIn(),

            ScriptEvent.Do(() =>
            {
            RoomProperties.CurrentSceneName = string.Empty;

            SceneBridge.ChangeToScene("Snack Cake Complex Megacircus");
        }),

        0.1,

        ScriptEvent.Do(
            () =>
        {
            Player.Dropsy.Enabled = Player.Mousy.Enabled = Player.Birdy.Enabled = true;
            Player.Eughh.Enabled = false;
            Eughh.IsAvailable = false;
            Player.Dropsy.walker.TurnTo(Directions.Left);
            Player.Dropsy.transform.position = new Vector3(48, -64, 0);
            Player.Birdy.transform.position = new Vector3(-370, -70, 0);
            Player.Mousy.transform.position = new Vector3(-380, -72, 0);


            // snap camera to ant
            Player.Dropsy.transform.position = antPos;
            // Dropsy ends at the saved ant point, and the camera snaps there before following him.
            CameraSystem.SnapTo(Player.Dropsy.transform.position);
            CameraSystem.Follow(Player.Dropsy.transform);
            SceneBridge.BlockPlacement = false;
            }),

            3,

            /// birdy talks about eughh
            ScriptEvent.Do(() => {
                // Birdy's speech object is parented to Birdy, placed 24 units above him, and
                // started; the closing 6-second pause gives it time to play before the queue ends.
                var birdy = GameObject.Find("<Birdy> Eughh Got Lost!").transform;
                birdy.parent = Player.Birdy.transform;
                birdy.localPosition = new Vector3(0, 24, -10);
                        birdy.GetComponent<Dialogue2>().Play();
                }),

            6


        );

    }
}
