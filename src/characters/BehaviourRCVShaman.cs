/*
 * Scripts the Red Clay shaman, whose state depends on the time of day, whether the generator is
 * on, whether he was scared off, and the brother-reunion flags. Start decides from these flags
 * whether he appears, where he stands and which animations he uses. HandleEvent has two sets of
 * reactions: a frightened one while the generator is off, and a normal one with picture, hug and
 * crank scenes while it runs. TellDropsyToGoAway is public and is reused by the rare album.
 */
using System;
using UnityEngine;
 
public class BehaviourRCVShaman : MonoBehaviour, IHandleEvents
{
    private Walker walker;
    private AnimationManager manager;
    /// <summary>
    /// Assigned from outside; nothing in this class reads it.
    /// </summary>
    public Sprite ShamanPicture;
    
    
    private void Awake ()
    {
        // Cached in Awake so Start and other objects' handlers can use them.
        walker = gameObject.GetComponent<Walker>();
        manager = gameObject.GetComponent<AnimationManager>();
        
    }
        
    private void Start() {
        walker.TurnTo(Directions.Right);
        // A foreman following Dropsy starts the reunion cutscene as soon as the scene starts.
        if (Flags.ForemanIsFollowingDropsy) {
            ReunitedAndItFeelsSoGood();
        }
        // Being scared only lasts through the night: any other time clears the flag so the shaman
        // is present. At night with the generator off he is moved to the child "ScaredPoint".
        if (Clock.CurrentTime != TimeOfDay.Night){
            Flags.ShamanIsScared = false;
        }
        else {
            if (!Flags.GeneratorIsOn){
                transform.position = 
                    transform.FindChild("ScaredPoint").position;
            }
        }
        // A shaman scared off earlier the same night is removed. Destroy takes effect later, so
        // the code below still runs on this object.
        if (Flags.ShamanIsScared){
            Destroy(gameObject);
        }
        // Without the generator, all his idle, talking and walking poses use the scared set.
        // Example: night, generator off, not yet scared gives a scared shaman at ScaredPoint.
        if (!Flags.GeneratorIsOn){
            manager.IdleAnimation = "Idle Scared";
            manager.TalkingAnimation = "Idle Scared";
            manager.WalkingAnimation = "Walk Scared";
        }
    }
    
    private void Update ()
    {
        // Runs every frame, so music stays silent for as long as the generator is off here.
        if (!Flags.GeneratorIsOn){
            MusicPlayer.StopMusic();
        }
    }
    public EventResponse HandleEvent (string type, string action)
    {
        if (type != "Arrive") return EventResponse.Unhandled;
        // With the generator off, only a click (the vampire question) or the Vampire Mask (which
        // scares him away) is handled.
        if (!Flags.GeneratorIsOn) {
            if (action == "Click"){
                Dialogue2.Play("Are You A Vampire?",gameObject);
                return EventResponse.Handled;
            }
            else if (action=="Vampire Mask"){ 
                GetScared();
            }
            else
                return EventResponse.Unhandled;
        }
        else
        if (action == "Click") {
            Click();
        }
        else
        if (action=="Hug") {
            Hug();
        }
        else
        if (action=="Picture Half 2") {
            GiveBrotherPicture();
        }
        else
        if (action=="Vampire Mask") {
            TellDropsyToGoAway();
        }
        else return EventResponse.Unhandled;
        return EventResponse.Handled;
    }
    
    
    // ============
    
    private void Click() {
        // Conditions are ordered: the crank is offered only after reunion, with crank 1 held and
        // crank 2 not yet taken; then thanks after reunion; then the grief lines once the picture
        // was shown; otherwise vampire talk.
        if (Flags.BrothersReunited && Flags.DropsyHasCrank1 
        && !Flags.DropsyHasCrank2) {
            GiveCrank2();
        }
        else if (Flags.BrothersReunited) {
            Dialogue2.Find("Thank You", gameObject).Play();
        }
        else if (Flags.DropsyHasShownShamanPicture) {
            Director.Enqueue(
                Dialogue2.ScriptPlay(
                    "Brother is Dead",
                    gameObject
                ),
                Dialogue2.ScriptPlay(
                    "Get Out",
                    gameObject
                )
            );
        }
        else {
            Dialogue2.Find("Crazy About Vampires", gameObject).Play();
        }
    }
    
    private void Hug() {
        if (Flags.BrothersReunited) {
            Director.Enqueue (ScriptEvent.Do (delegate () {
                Player.Dropsy.manager.PlayCustom("Hug Success Side");
                manager.PlayCustom("Hug");
            })
            );
        }
        else {
            // The refusal line plays at once; the queued sad sound and shrug wait with Until for
            // Dropsy's custom animation to stop.
            Dialogue2.Find("Get Out", gameObject).Play();
            Director.Enqueue (ScriptEvent.Do (delegate () {
                SoundPlayer.Play(
                    "Audio/Sounds/Dropsy/sad-4"
                );
                Player.FireEvent ("Shrug", null);
            }
            ).Until(Player.Dropsy.manager.NotPlayingCustom)
			);
        }
    }
    
    private void GiveCrank2 () {
        // Both dialogues are looked up before the script is queued and played in order within it.
        Dialogue2 talk = Dialogue2.Find ("Need The Key?", gameObject);
        Dialogue2 finish = Dialogue2.Find("Here's Crank 2",gameObject);
        Director.Enqueue (
            talk.ScriptPlay (),
            walker.ScriptWalkTo(
                new Vector3 (32, -60, 0),
                Directions.None
            ),
            0.2f,
            walker.ScriptTurnTo(Directions.Left),
            finish.ScriptPlay (),
            Player.Dropsy.walker.ScriptWalkTo(0, -64, Directions.Right),
            0.5f,
            ScriptEvent.Do (
                delegate() {
                    Inventory.Add("Mine Crank 2");
                    SoundPlayer.Play(
                        "Audio/Sounds/UISounds/incidental-inventory"
                    );
                    // Setting this flag stops Click from offering crank 2 again.
                    Flags.DropsyHasCrank2 = true;
                }
            ),
            1.0f
        );
    }
    
    private void GiveBrotherPicture () {
        Dropsy dropsy = Player.Dropsy;
        // Read now from the child "PicturePoint", so the shaman walks to where that marker is when
        // the picture is given.
        Vector3 point = transform.FindChild("PicturePoint").position;
        Director.Enqueue (
            ScriptEvent.Do (
                delegate () {
                		Player.Dropsy.GiveItem("Picture Half 2");
                }
            ).Until (Player.Dropsy.manager.NotPlayingCustom),
            0.5f,
            Dialogue2.ScriptPlay ("What", gameObject),
            1.0f,
            Dialogue2.ScriptPlay ("Thinking", gameObject),
            walker.ScriptWalkTo(point.x, point.y, Directions.Right),
            Player.Dropsy.walker.ScriptTurnTo(Directions.Right),
            2.0f,
            Dialogue2.ScriptPlay ("Thinking", gameObject),
            1.0f,
            walker.ScriptTurnTo(Directions.Left),
            Dialogue2.ScriptPlay ("Brother is Dead", gameObject),
            1.0f,
            Dialogue2.ScriptPlay ("Get Out", gameObject),
            1.0f,
            //Dropsy flinches ha ha
            dropsy.walker.ScriptWalkTo(
                dropsy.transform.position.x - 15,
                dropsy.transform.position.y - 20,
                Directions.DownRight
            ),
            ScriptEvent.Do (
                Dropsy.SoundSad
            )
        );

        // The shrug is queued after the whole scene. The flag below is set at once, so Click
        // switches to the grief lines even before the scene plays out.
        dropsy.EnqueueShrug();
        Flags.DropsyHasShownShamanPicture = true;
    }
    
    public void TellDropsyToGoAway () {
        Player player = Player.Current;
        Director.Enqueue (ScriptEvent.Do (
                    delegate () {
                        // The camera moves to the shaman for his line and back to Dropsy before
                        // Dropsy retreats.
                        CameraSystem.Follow(transform);
                    }),
            0.5,
            Dialogue2.ScriptPlay (
                "Get Out",
                gameObject
            ),
            ScriptEvent.Do (
                    delegate () {
                        CameraSystem.Follow(Player.Dropsy.transform);
                    }),
            player.walker.ScriptWalkTo(
                player.transform.position.x - 110,
                player.transform.position.y - 20,
                Directions.DownRight
            ),
            Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight),
            Player.Dropsy.manager.ScriptedPlayCustom("Sad Sigh"),
            ScriptEvent.Do (
                Dropsy.SoundSad
            )
        );
    }
    
    public void GetScared(){
        // Finds the scene exit by name and uses its child "WalkOffPoint" as where the shaman runs
        // to.
        Vector3 point = GameObject.Find(
            "Exit to Red Clay Island West"
        ).transform.FindChild("WalkOffPoint").transform.position;
        // The camera switch, stop and facing are applied at once, before the queued mask scene
        // starts.
        CameraSystem.Follow(transform);
        Player.Dropsy.walker.Stop();
        Player.Dropsy.walker.SetDirection(Directions.Left);
        Director.Enqueue (
            Player.Dropsy.walker.ScriptTurnTo(Directions.Left),
            Player.Dropsy.manager.ScriptedPlayCustom("Vampire"),
            ScriptEvent.Do(delegate(){
                SoundPlayer.Play(
                    "Audio/Sounds/Characters/People Speech/man-scream-2"
                );
                manager.PlayCustom("Scream");
                manager.IdleAnimation = "Scream";
                manager.WalkingAnimation = "Walk Scared";
                // Once this flag is set, Start removes the shaman for the rest of the night.
                Flags.ShamanIsScared = true;
            }),
            2.0f,
            walker.ScriptWalkTo(point.x, point.y, 
					    Directions.None, delegate() {
            			// The shaman is destroyed from the walk's completion callback, and only
            			// then does the camera go back to Dropsy.
            			Destroy (gameObject);
					    CameraSystem.Follow(Player.Dropsy.transform);
				})
				);
    }
    
    private void ReunitedAndItFeelsSoGood (){
        Transform foreman = GameObject.Find ("Red Clay Foreman").transform;
        Director.Enqueue(
            ScriptEvent.Do (delegate() {
                Player.Dropsy.walker.WalkTo(
                    -95, 
                    -75, 
                    Directions.UpLeft);
                // The foreman is placed off-screen below the scene, then walks in to (0, -59)
                // facing left a second later.
                foreman.transform.position = new Vector3 (
                    -42,
                    -175,
                    0
                );
            }),
            1.0f,
            foreman.GetComponent<Walker>()
                .ScriptWalkTo (
                    0,
                    -59,
                    Directions.Left
                ),
            Dialogue2.ScriptPlay (
                "Happy",
                GameObject.Find ("Red Clay Foreman")
            ),
            1.0f,
            Dialogue2.ScriptPlay (
                "Happy",
                gameObject
            ),
            2.0f,
            SoundPlayer.ScriptPlay (
                "Audio/Sounds/UISounds/incidental-inventory"
            )
            ,
            ScriptEvent.Do (
                delegate() {
                    Inventory.Add (
                        "Mine Crank 2"
                    );
                })
        );
        // Set when the reunion is queued, not when it finishes playing.
        Flags.RCBrothersReunited = true;
    }
}
