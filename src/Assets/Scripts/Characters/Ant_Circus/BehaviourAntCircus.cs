/*
 * Runs the ant ringmaster's side of the circus story when Dropsy arrives at the ant. A "Click"
 * arrival picks one cutscene from the story flags, and a "Hug" arrival plays a hug at a fixed
 * point. Each cutscene is built as ScriptEvent steps and queued on Director, with numeric entries
 * spaced between the steps. TrainNew and FinalTraining each end by calling GoHome, whose steps
 * queue behind theirs: they mark Dropsy tired, skip to night, re-enable the companions, and may
 * move the story to opening night or hand over the clown car. Start must run before any event,
 * because it caches the components and the hug point the handlers use.
 */
using System;
using UnityEngine;

public class BehaviourAntCircus : MonoBehaviour, IHandleEvents
{
    private AutoVideo cinematic;
    private AnimationManager manager;
    private Walker walker;
    private Transform hugpoint;

    private void Start()
    {
        this.walker = this.gameObject.GetComponent<Walker>();
        this.manager = this.gameObject.GetComponent<AnimationManager>();
        // Looks the hug point up by name once; if the scene has no object called "AntHugPoint",
        // Find returns null and reading transform throws here.
        this.hugpoint = GameObject.Find("AntHugPoint").transform;
    }

    /// <summary>
    /// Only "Arrive" events are answered. "Click" and "Hug" return Handled, and any other action or
    /// event type returns Unhandled so other handlers can take it.
    /// </summary>
    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "Arrive")
        {
            if (action == "Click")
            {
                this.Click();
            }
            else if (action == "Hug")
            {
                this.Hug();
            }
            else
            {
                return EventResponse.Unhandled;
            }
            return EventResponse.Handled;
        }

        return EventResponse.Unhandled;
    }

    private void Hug()
    {
        // Dropsy walks to the cached hug point, and both hug animations start only after the walk
        // finishes. Switching the ant's idle to "Idle Happy" lasts after the hug ends.
        Director.Enqueue(
            Player.Dropsy.walker.ScriptWalkTo(this.hugpoint.position.x, this.hugpoint.position.y, Directions.None, () =>
            {
                Player.Dropsy.manager.PlayCustom("Hug Success Side");
                this.manager.PlayCustom("Hug");
                this.manager.IdleAnimation = "Idle Happy";
            }),
            2.5d
        );
    }

    private void Click()
    {
        // The branches are checked in priority order and the first match wins, so a tired Dropsy
        // always gets the go-home line. For example, with TrainedEughh true and DropsyHasBirdysMom
        // false, FindBirdy runs even if EughhGotLost is also true.
        if (Flags.DropsyIsTired)
        {
            Director.Enqueue(Dialogue2.ScriptPlay("Go Home, Sleep, and Come Back", this.gameObject));
        }
        else if (Flags.DropsyHasTakenJob && !Flags.TrainedEughh)
        {
            // Runs the first-training branch only after the job is taken and before Eughh is
            // trained. TrainNew sets TrainedEughh at once, so later clicks fall through to the
            // next branches.
            this.TrainNew();
        }
        else if (Flags.TrainedEughh && !Flags.DropsyHasBirdysMom)
        {
            this.FindBirdy();
        }
        else if (Flags.EughhGotLost && !Flags.EughhRescued)
        {
            this.FindEughh();
        }
        else if (Flags.EughhRescued && !Flags.FinalTrainingComplete)
        {
            this.FinalTraining();
        }
        else if (Flags.OpeningNight)
        {
            this.OpeningNight();
        }
        else
        {
            // Any flag combination that matches no earlier branch ends here, and the ant repeats
            // the same go-home line as the tired case.
            Director.Enqueue(Dialogue2.ScriptPlay("Go Home, Sleep, and Come Back", this.gameObject));
        }
    }

    private void TrainNew()
    {
        // The three training flags are set when the click happens, not when the queued cutscene
        // reaches its end. Click therefore stops choosing this branch even while the sequence is
        // still playing.
        Flags.TrainedEughh = true;
        Flags.TrainedMousy = true;
        Flags.TrainedBirdy = true;
        this.manager.TalkingAnimation = "Welcome";
        this.manager.IdleAnimation = "Idle Happy";
        // Each ScriptEvent below only describes a step. Nothing in these lambdas runs until
        // Director reaches it in the Enqueue call further down.
        ScriptEvent entering = Dialogue2.ScriptPlay("Dropsy!", this.gameObject);
        ScriptEvent welcome = this.walker.ScriptWalkTo(-30f, -55f, Directions.Right, () =>
        {
            Player.Dropsy.walker.TurnTo(Directions.Left);
            Dialogue2.Play("Welcome!", this.gameObject);
        });
        ScriptEvent welcome2 = this.walker.ScriptWalkTo(110f, -55f, Directions.Left, () =>
        {
            this.manager.TalkingAnimation = "Talk";
            Player.Dropsy.walker.TurnTo(Directions.Right);
            Dialogue2.Play("Do You Like It?", this.gameObject);
        });
        ScriptEvent dance = ScriptEvent.Do(() =>
        {
            Player.Dropsy.manager.PlayCustom("Dance");
            Dropsy.SoundDelighted();
        });
        ScriptEvent train_eughh = Dialogue2.ScriptPlay("Train Eughh", this.gameObject);
        ScriptEvent scripttransfer = ScriptEvent.Do(() =>
        {
            // Runs while the screen is faded out. It teleports both characters into the Eughh
            // training pose and disables the three companions so they stay out of the staged
            // scene. The camera is placed 75 units above Dropsy.
            this.transform.position = new Vector3(-20f, -55f, 0);
            Player.Dropsy.transform.position = new Vector3(-90f, -52f, 0);
            Player.Eughh.Enabled = false;
            Eughh.IsAvailable = false;
            Player.Mousy.Enabled = false;
            Mousy.IsAvailable = false;
            Player.Birdy.Enabled = false;
            Birdy.IsAvailable = false;
            Player.Dropsy.manager.PlayCustom("Train Eughh");
            this.manager.PlayCustom("Ponder");
            CameraSystem.SnapTo(Player.Dropsy.transform.position.x, Player.Dropsy.transform.position.y + 75f);
        });
        ScriptEvent scripttransfer2 = ScriptEvent.Do(() =>
        {
            // Puts the ant back at its resting spot, ends Dropsy's custom animation and sends him
            // to (43, -61) before the fade back in.
            this.transform.position = new Vector3(110f, -55f, 0);
            Player.Dropsy.manager.StopCustom();
            Player.Dropsy.walker.WalkTo(43, -61, Directions.Right);
            CameraSystem.SnapTo(transform.position);
        });
        ScriptEvent returnedcontrol = ScriptEvent.Do(() =>
        {
            // Companions are re-enabled between training segments. Each segment's transfer step
            // disables them again.
            Player.Eughh.Enabled = true;
            Eughh.IsAvailable = true;
            Player.Mousy.Enabled = true;
            Mousy.IsAvailable = true;
            Player.Birdy.Enabled = true;
            Birdy.IsAvailable = true;
        });
        ScriptEvent train_mousy = Dialogue2.ScriptPlay("Train Mousy", this.gameObject);
        ScriptEvent turntransfer = ScriptEvent.Do(() =>
        {
            this.transform.position = new Vector3(0, -70f, 0);
            this.walker.TurnTo(Directions.Right);
            Player.Dropsy.transform.position = new Vector3(85, -80, 0);
            Player.Eughh.Enabled = false;
            Eughh.IsAvailable = false;
            Player.Mousy.Enabled = false;
            Mousy.IsAvailable = false;
            Player.Birdy.Enabled = false;
            Birdy.IsAvailable = false;
            Player.Dropsy.manager.PlayCustom("Train Mousy");
            CameraSystem.SnapTo(Player.Dropsy.transform.position.x, Player.Dropsy.transform.position.y);
        });
        // Unlike the other training segments, the ant's Ponder pose for the Mousy segment is
        // queued as its own step, played after the fade-in.
        ScriptEvent scriptedloop1 = this.manager.ScriptedPlayCustom("Ponder");
        ScriptEvent turntransfer2 = ScriptEvent.Do(() =>
        {
            this.transform.position = new Vector3(110f, -55f, 0);
            this.walker.TurnTo(Directions.Left);
            Player.Dropsy.manager.StopCustom();
            Player.Dropsy.walker.WalkTo(43, -61, Directions.Right);
            CameraSystem.SnapTo(transform.position);
        });
        ScriptEvent returnedcontrol2 = ScriptEvent.Do(() =>
        {
            Player.Eughh.Enabled = true;
            Eughh.IsAvailable = true;
            Player.Mousy.Enabled = true;
            Mousy.IsAvailable = true;
            Player.Birdy.Enabled = true;
            Birdy.IsAvailable = true;
        });
        ScriptEvent train_birdy = Dialogue2.ScriptPlay("Train Birdy", this.gameObject);
        // Only Dropsy is moved here; the ant keeps the resting spot that turntransfer2 gave it.
        ScriptEvent scripttransfer3 = ScriptEvent.Do(() =>
        {
            Player.Dropsy.transform.position = new Vector3(30f, -55f, 0);
            Player.Eughh.Enabled = false;
            Eughh.IsAvailable = false;
            Player.Mousy.Enabled = false;
            Mousy.IsAvailable = false;
            Player.Birdy.Enabled = false;
            Birdy.IsAvailable = false;
            Player.Dropsy.manager.PlayCustom("Train Birdy");
            this.manager.PlayCustom("Ponder");
            CameraSystem.SnapTo(Player.Dropsy.transform.position.x, Player.Dropsy.transform.position.y);
        });
        ScriptEvent scripttransfer4 = ScriptEvent.Do(() =>
        {
            // This step leaves the companions disabled and the screen faded out. GoHome's queued
            // steps re-enable the companions and fade the screen back in.
            Player.Dropsy.manager.StopCustom();
            Player.Dropsy.walker.WalkTo(43, -61, Directions.Right);
            CameraSystem.SnapTo(transform.position);
        });

        // Each training segment follows the same pattern: dialogue, fade out, teleport and pose,
        // fade in, hold, fade out, restore, then fade in. Mousy's segment adds the separate Ponder
        // step after its fade-in.
        Director.Enqueue(
             entering,
             welcome,
             5f,
             welcome2,
             4f,
             dance,
             3f,
             train_eughh,
             ScreenFader.ScriptFadeOut(),
             1f,
             scripttransfer,
             1f,
             ScreenFader.ScriptFadeIn(),
             6f,
             ScreenFader.ScriptFadeOut(),
             1f,
             scripttransfer2,
             1f,
             returnedcontrol,
             1f,
             ScreenFader.ScriptFadeIn(),
             1f,
             train_mousy,
             ScreenFader.ScriptFadeOut(),
             1f,
             turntransfer,
             1f,
             ScreenFader.ScriptFadeIn(),
             scriptedloop1,
             6f,
             ScreenFader.ScriptFadeOut(),
             1f,
             turntransfer2,
             1f,
             returnedcontrol2,
             1f,
             ScreenFader.ScriptFadeIn(),
             1f,
             train_birdy,
             ScreenFader.ScriptFadeOut(),
             1f,
             scripttransfer3,
             1f,
             ScreenFader.ScriptFadeIn(),
             6f,
             ScreenFader.ScriptFadeOut(),
             1f,
             scripttransfer4
        );
        // GoHome is called right after Enqueue, so its steps are queued behind the whole training
        // sequence rather than running now.
        this.GoHome();
    }

    private void FindBirdy()
    {
        // Uses Dialogue2.Play directly instead of queuing a ScriptEvent on Director.
        Dialogue2.Play("Where Is Birdy?", this.gameObject);
    }

    private void FindEughh()
    {
        Dialogue2.Play("Where Is Eughh?", this.gameObject);
    }

    private void FinalTraining()
    {
        // The flag must be set before GoHome is called below, because GoHome tests it while
        // queuing to decide whether to add the opening-night scene change.
        Flags.FinalTrainingComplete = true;
        this.manager.IdleAnimation = "Idle Happy";
        ScriptEvent youfound = Dialogue2.ScriptPlay("You Found Eughh!", this.gameObject);
        ScriptEvent training = Dialogue2.ScriptPlay("Train Final", this.gameObject);
        ScriptEvent fade2 = ScreenFader.ScriptFadeOut();
        ScriptEvent scripttransfer2 = ScriptEvent.Do(() =>
        {
            Player.Dropsy.transform.position = new Vector3(0, -55, 0);
            Player.Eughh.Enabled = false;
            Eughh.IsAvailable = false;
            Player.Mousy.Enabled = false;
            Mousy.IsAvailable = false;
            Player.Birdy.Enabled = false;
            Birdy.IsAvailable = false;
            Player.Dropsy.manager.PlayCustom("Train Final");
            this.manager.PlayCustom("Ponder");
            // As in the first training, the camera is placed 75 units above Dropsy for the staged
            // pose.
            CameraSystem.SnapTo(Player.Dropsy.transform.position.x, Player.Dropsy.transform.position.y + 75f);
        });
        ScriptEvent fade1 = ScreenFader.ScriptFadeIn();
        ScriptEvent scripttransfer3 = ScriptEvent.Do(() =>
        {
            this.transform.position = new Vector3(110f, -55f, 0);
            Player.Dropsy.manager.StopCustom();
            Player.Dropsy.walker.WalkTo(43, -61, Directions.Right);
            CameraSystem.SnapTo(transform.position);
        });

        Director.Enqueue(
            youfound,
            training,
            fade2,
            1f,
            scripttransfer2,
            1f,
            fade1,
            8f,
            ScreenFader.ScriptFadeOut(),
            1f,
            scripttransfer3
        );
        // GoHome's steps follow scripttransfer3, which leaves the screen faded out.
        this.GoHome();
    }

    private void GoHome()
    {
        // Fading in here restores the screen that both callers leave faded out at the end of their
        // own sequences.
        ScriptEvent makefade = ScreenFader.ScriptFadeIn();
        ScriptEvent setflag = ScriptEvent.Do(() =>
        {
            // Once DropsyIsTired is set, Click's first branch catches every later click until
            // something clears the flag.
            Flags.DropsyIsTired = true;
            Clock.SkipForwardTo(TimeOfDay.Night);
            Player.Eughh.Enabled = true;
            Eughh.IsAvailable = true;
            Player.Mousy.Enabled = true;
            Mousy.IsAvailable = true;
            Player.Birdy.Enabled = true;
            Birdy.IsAvailable = true;
        });
        Director.Enqueue(
            1f,
            setflag,
            1f,
            makefade,
            1f,
            Dialogue2.ScriptPlay("Good Job", this.gameObject),
            1f,
            1f,
            Dialogue2.ScriptPlay("Go Home, Sleep, and Come Back", this.gameObject)
        );

        // This test runs while GoHome is queuing, not when its steps play. It is true after
        // FinalTraining and false after TrainNew.
        if (Flags.FinalTrainingComplete)
        {
            Director.Enqueue(
                1,
                Dialogue2.ScriptPlay("Opening Night", this.gameObject),
                2,
                ScreenFader.ScriptFadeOut(),
                3,
                ScriptEvent.Do(()=>
                {
                    Clock.SkipForwardTo(TimeOfDay.Dusk);
                    // Both room names are set to "Road West B" before the change to the "BigTop
                    // Outside" scene, and the clock jumps to dusk first.
                    RoomProperties.CurrentSceneName = RoomProperties.PreviousSceneName = "Road West B";
                    SceneBridge.ChangeToScene("BigTop Outside");
                }),           
                ScreenFader.ScriptFadeIn(),
                3
            );
        }
        // The flag is set as the gift is queued, so the present dialogue is added only on the
        // first GoHome call that finds it unset.
        if (!Flags.DropsyHasClownCar)
        {
            Flags.DropsyHasClownCar = true;
            Strings.ClownCarScene = "Snack Cake Complex Main";
            Director.Enqueue(
                1f,
                Dialogue2.ScriptPlay("Present For Dropsy",this.gameObject)
            );
        }
    }

    private void OpeningNight()
    {
    }
}
