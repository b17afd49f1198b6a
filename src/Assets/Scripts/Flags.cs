/// <summary>
/// Gives named access to boolean story flags, all read and written through GetFlag and SetFlag from
/// GameState. Those two are called without qualification from static members, so they are reached
/// as static members. Each property holds no state of its own: its getter and setter pass one fixed
/// string key to that pair. Get and Set take the key directly, so any flag, including one no
/// property names, goes through the same two calls. Property names and keys often differ in
/// wording, so the string literal, not the property name, decides which flag is touched.
/// </summary>
public class Flags : GameState
{
    /// <summary>
    /// Forwards the name unchanged to GetFlag. Get("TV Is On") and TVIsOn therefore reach the same
    /// flag, because both pass that exact string. What comes back for a name that was never set, an
    /// empty name or a null name is decided inside GetFlag, not here.
    /// </summary>
    public static bool Get (string name)
    {
        return GetFlag(name);
    }
    
    /// <summary>
    /// Forwards name and value to SetFlag with no checking or normalising. A name spelled
    /// differently from a property's literal, such as "TV is on" in lower case, is passed on as a
    /// different string. Whether it reaches the same flag as TVIsOn depends entirely on how SetFlag
    /// matches names.
    /// </summary>
    public static void Set (string name, bool value)
    {
        SetFlag(name, value);
    }
    
    /// <summary>
    /// Each property in this class repeats one literal in both accessors, so a read after a write
    /// touches the same key. Editing the string in only one accessor would send reads and writes to
    /// different flags. Changing the literal in both would make the property pass a new name, and
    /// whatever was stored under the old one would no longer be reached through it.
    /// </summary>
    public static bool EughhAvailable { get { return GetFlag("Eughh Available"); } set { SetFlag("Eughh Available", value); } }
    public static bool MousyAvailable { get { return GetFlag("Mousy Available"); } set { SetFlag("Mousy Available", value); } }
    /// <summary>
    /// The three Available properties use three separate keys and are not tied together here.
    /// Making one companion available leaves the others unchanged.
    /// </summary>
    public static bool BirdyAvailable { get { return GetFlag("Birdy Available"); } set { SetFlag("Birdy Available", value); } }
    
    /// <summary>
    /// Only one boolean, so the television has just two states through this class. Turning it off
    /// means setting false, not clearing or removing the key.
    /// </summary>
    public static bool TVIsOn { get { return GetFlag("TV Is On"); } set { SetFlag("TV Is On", value); } }
    
    /// <summary>
    /// DropsyHasClownCar and DropsyHasUnwrappedCar use separate keys. Setting one leaves the other
    /// as it was, so any rule that both cannot be true at once is not enforced by this class.
    /// </summary>
    public static bool DropsyHasClownCar { get { return GetFlag("Dropsy Has Clown Car"); } set { SetFlag("Dropsy Has Clown Car", value); } }
    public static bool DropsyHasUnwrappedCar { get { return GetFlag("Dropsy Has Unwrapped Car"); } set { SetFlag("Dropsy Has Unwrapped Car", value); } }
    
    /// <summary>
    /// These three wake-up flags are independent. Nothing here requires FirstDreamSequence to be
    /// set before FirstTimeWakingUp or DropsyHasWokenUp, and setting any of them changes no other
    /// flag.
    /// </summary>
    public static bool FirstDreamSequence { get { return GetFlag("First Dream Sequence"); } set { SetFlag("First Dream Sequence", value); } }
    public static bool FirstTimeWakingUp { get { return GetFlag("First Time Waking Up"); } set { SetFlag("First Time Waking Up", value); } }
    public static bool DropsyHasWokenUp { get { return GetFlag("Dropsy Has Woken Up"); } set { SetFlag("Dropsy Has Woken Up", value); } }
    
    public static bool DropsyHasPlacedDrawing { get { return GetFlag("Dropsy Has Placed Drawing"); } set { SetFlag("Dropsy Has Placed Drawing", value); } }
    
    public static bool DropsyHasPlacedSock { get { return GetFlag("Dropsy Has Placed Sock"); } set { SetFlag("Dropsy Has Placed Sock", value); } }
    
    /// <summary>
    /// DropsyHasGivenPendant is the only pendant flag in this class; no separate "has pendant" key
    /// is defined alongside it.
    /// </summary>
    public static bool DropsyHasGivenPendant { get { return GetFlag("Dropsy Has Given Pendant"); } set { SetFlag("Dropsy Has Given Pendant", value); } }

    public static bool GameboyKidRanAway { get { return GetFlag("Gameboy Kid Ran Away"); } set { SetFlag("Gameboy Kid Ran Away", value); } }

    public static bool JunkKingIsYelling { get { return GetFlag("Junk King Is Yelling"); } set { SetFlag("Junk King Is Yelling", value); } }

    /// <summary>
    /// The key reads "Vent Grate Down", not words built from the property name. Code that reaches
    /// this flag through Get or Set must use that exact string.
    /// </summary>
    public static bool LabVentGrateFallen { get { return GetFlag("Vent Grate Down"); } set { SetFlag("Vent Grate Down", value); } }

    /// <summary>
    /// DropsyHasOpenedTollbooth and TollboothOpen are two keys. Setting the first does not set the
    /// second here, so the two can disagree unless a caller writes both.
    /// </summary>
    public static bool DropsyHasOpenedTollbooth { get { return GetFlag("Dropsy Has Opened Tollbooth"); } set { SetFlag("Dropsy Has Opened Tollbooth", value); } }
    public static bool TollboothOpen { get { return GetFlag("Tollbooth Is Open"); } set { SetFlag("Tollbooth Is Open", value); } }
    public static bool JunkyardGateOpen { get { return GetFlag("Junkyard Gate Open"); } set { SetFlag("Junkyard Gate Open", value); } }
    
    public static bool DropsyHasFishingRod { get { return GetFlag("Dropsy Has Fishing Rod"); } set { SetFlag("Dropsy Has Fishing Rod", value); } }
    
    /// <summary>
    /// The lab door, robot and tube flags below are independent booleans. LabRobotsMartiniMode and
    /// RobotsOff can both be true at once as far as this class is concerned.
    /// </summary>
    public static bool LabDoorUnlocked { get { return GetFlag("Lab Door Unlocked"); } set { SetFlag("Lab Door Unlocked", value); } }
    public static bool LabRobotsMartiniMode { get { return GetFlag("Lab Robots Martini Mode"); } set { SetFlag("Lab Robots Martini Mode", value); } }
    public static bool TubeAscended { get { return GetFlag("Tube Ascended"); } set { SetFlag("Tube Ascended", value); } }
    public static bool RobotsOff { get { return GetFlag("Robots Off"); } set { SetFlag("Robots Off", value); } }
    public static bool DropsyHasUnlockedGate { get { return GetFlag("Dropsy Has Unlocked Gate"); } set { SetFlag("Dropsy Has Unlocked Gate", value); } }
    
    /// <summary>
    /// Ownership of items is spread across separate keys, for example MutantBirdHasSnackCakes here
    /// and JunkyardDropsyHasRottenSnackCake later. Moving an item between characters means writing
    /// each relevant flag; no single write does it.
    /// </summary>
    public static bool MutantBirdHasSnackCakes { get { return GetFlag("Mutant Bird Has Snack Cakes"); } set { SetFlag("Mutant Bird Has Snack Cakes", value); } }
    public static bool CollectedSandwich { get { return GetFlag("Collected Sandwich"); } set { SetFlag("Collected Sandwich", value); } }
    public static bool HipsterHasRareAlbum { get { return GetFlag("Hipster Has Rare Album"); } set { SetFlag("Hipster Has Rare Album", value); } }
    
    public static bool NightclubBeggarWasGivenCoin { get { return GetFlag("Nightclub Beggar Was Given Coin"); } set { SetFlag("Nightclub Beggar Was Given Coin", value); } }
    
    public static bool GaveStoopGirlFlower { get { return GetFlag("Gave Stoop Girl Flower"); } set { SetFlag("Gave Stoop Girl Flower", value); } }
    
    /// <summary>
    /// Each of these three is its own key. Writing MouseHasStolenSandwich does not clear
    /// CollectedSandwich.
    /// </summary>
    public static bool DropsyHasSeenStupidBaby { get { return GetFlag("Dropsy Has Seen Stupid Baby"); } set { SetFlag("Dropsy Has Seen Stupid Baby", value); } }
    public static bool HomelessLadyHasEaten { get { return GetFlag("Homeless Lady Has Eaten"); } set { SetFlag("Homeless Lady Has Eaten", value); } }
    public static bool MouseHasStolenSandwich { get { return GetFlag("Mouse Has Stolen Sandwich"); } set { SetFlag("Mouse Has Stolen Sandwich", value); } }
    
    /// <summary>
    /// The church flags below are separate keys, so PreacherHasChanged does not follow from
    /// DropsyHasListenedToSermon here. A caller must set each one.
    /// </summary>
    public static bool DropsyHasShownID { get { return GetFlag("Dropsy Has Shown ID"); } set { SetFlag("Dropsy Has Shown ID", value); } }
    public static bool DropsyHasListenedToSermon { get { return GetFlag("Dropsy Has Listened To Sermon"); } set { SetFlag("Dropsy Has Listened To Sermon", value); } }
    public static bool PreacherHasChanged { get { return GetFlag("Preacher Has Changed"); } set { SetFlag("Preacher Has Changed", value); } }
    public static bool ChurchShutterOpened { get { return GetFlag("Church Shutter Opened"); } set { SetFlag("Church Shutter Opened", value); } }
    
    public static bool DropsyCanEnterRCV { get { return GetFlag("Dropsy Can Enter RCV"); } set { SetFlag("Dropsy Can Enter RCV", value); } }
    
    public static bool EughhSaidGoHome { get { return GetFlag("Eughh Said Go Home"); } set { SetFlag("Eughh Said Go Home", value); } }
    
    /// <summary>
    /// EughhSmellsStatue uses the key "Eughh Smells Statue". EughhHasSniffedStatue further down
    /// uses "Eughh Has Sniffed Statue", so they are two different flags and writing one does not
    /// affect the other.
    /// </summary>
    public static bool EughhSmellsStatue { get { return GetFlag("Eughh Smells Statue"); } set { SetFlag("Eughh Smells Statue", value); } }
    
    /// <summary>
    /// Each statue piece is a fixed property rather than an indexed lookup. Code that loops over
    /// piece numbers can build the key instead: piece 3 gives "Dropsy Has Statue Piece 3", and Get
    /// with that string reaches the same flag as DropsyHasStatuePiece3.
    /// </summary>
    public static bool DropsyHasStatuePiece1 { get { return GetFlag("Dropsy Has Statue Piece 1"); } set { SetFlag("Dropsy Has Statue Piece 1", value); } }
    public static bool DropsyHasStatuePiece2 { get { return GetFlag("Dropsy Has Statue Piece 2"); } set { SetFlag("Dropsy Has Statue Piece 2", value); } }
    public static bool DropsyHasStatuePiece3 { get { return GetFlag("Dropsy Has Statue Piece 3"); } set { SetFlag("Dropsy Has Statue Piece 3", value); } }
    public static bool DropsyHasStatuePiece4 { get { return GetFlag("Dropsy Has Statue Piece 4"); } set { SetFlag("Dropsy Has Statue Piece 4", value); } }
    
    /// <summary>
    /// Placement keys follow "Placed Statue Piece " plus the number, separate from the "Dropsy Has"
    /// keys above. Placing piece 2 means writing PlacedStatuePiece2; DropsyHasStatuePiece2 is not
    /// cleared by it.
    /// </summary>
    public static bool PlacedStatuePiece1 { get { return GetFlag("Placed Statue Piece 1"); } set { SetFlag("Placed Statue Piece 1", value); } }
    public static bool PlacedStatuePiece2 { get { return GetFlag("Placed Statue Piece 2"); } set { SetFlag("Placed Statue Piece 2", value); } }
    public static bool PlacedStatuePiece3 { get { return GetFlag("Placed Statue Piece 3"); } set { SetFlag("Placed Statue Piece 3", value); } }
    public static bool PlacedStatuePiece4 { get { return GetFlag("Placed Statue Piece 4"); } set { SetFlag("Placed Statue Piece 4", value); } }
    
    /// <summary>
    /// DropsyHasRareAlbum and HipsterHasRareAlbum are different keys, so both can be true or both
    /// false at once here.
    /// </summary>
    public static bool DropsyHasRareAlbum { get { return GetFlag("Dropsy Has Rare Album"); } set { SetFlag("Dropsy Has Rare Album", value); } }
    public static bool DropsyHasIDCard { get { return GetFlag("Dropsy Has ID Card"); } set { SetFlag("Dropsy Has ID Card", value); } }
    public static bool SnackReceptionGateOpen { get { return GetFlag("Snack Reception Gate Open"); } set { SetFlag("Snack Reception Gate Open", value); } }
    /// <summary>
    /// The key ends in " 2", making this a separate flag from DropsyHasIDCard. Setting one card
    /// leaves the other unchanged.
    /// </summary>
    public static bool DropsyHasIDCard2 { get { return GetFlag("Dropsy Has ID Card 2"); } set { SetFlag("Dropsy Has ID Card 2", value); } }
    public static bool DropsyHelpedReceptionist { get { return GetFlag("Dropsy Helped Receptionist"); } set { SetFlag("Dropsy Helped Receptionist", value); } }
    
    public static bool Template { get { return GetFlag(""); } set { SetFlag("", value); } }
    
    /// <summary>
    /// SkyscraperDoorsUnlocked has no counterpart key for locking. Relocking is done by setting it
    /// false.
    /// </summary>
    public static bool SkyscraperDoorsUnlocked { get { return GetFlag("Skyscraper Doors Unlocked"); } set { SetFlag("Skyscraper Doors Unlocked", value); } }
    
    /// <summary>
    /// DropsyHasDirtySock is separate from DropsyHasPlacedSock near the top, so holding and placing
    /// the sock are tracked as two flags.
    /// </summary>
    public static bool DropsyHasDirtySock { get { return GetFlag("Dropsy Has Dirty Sock"); } set { SetFlag("Dropsy Has Dirty Sock", value); } }
    public static bool DropsyHasPresent { get { return GetFlag("Dropsy Has Present"); } set { SetFlag("Dropsy Has Present", value); } }
    public static bool DropsyHasFlower { get { return GetFlag("Dropsy Has Flower"); } set { SetFlag("Dropsy Has Flower", value); } }
    /// <summary>
    /// The key spells "with" in lower case, unlike the capitalised words in most keys. Get or Set
    /// calls for this flag must use the literal exactly as written here.
    /// </summary>
    public static bool DropsyHasFlowerWithSoil { get { return GetFlag("Dropsy Has Flower with Soil"); } set { SetFlag("Dropsy Has Flower with Soil", value); } }
    public static bool DropsyHasNecklace { get { return GetFlag("Dropsy Has Necklace"); } set { SetFlag("Dropsy Has Necklace", value); } }
    public static bool DropsyHasLiveFish { get { return GetFlag("Dropsy Has Live Fish"); } set { SetFlag("Dropsy Has Live Fish", value); } }
    /// <summary>
    /// MetDad begins the long run of Dad flags; each is a separate key and none is derived from
    /// another.
    /// </summary>
    public static bool MetDad { get { return GetFlag("Met Dad"); } set { SetFlag("Met Dad", value); } }
    
    public static bool DadGoneToWork { get { return GetFlag("Dad Gone To Work"); } set { SetFlag("Dad Gone To Work", value); } }
    /// <summary>
    /// The key is "Dad Hide Junk", shorter than the property name, which lacks nothing in the
    /// literal but the word Motorcycle. Code using Get must pass the shorter string.
    /// </summary>
    public static bool DadHideMotorcycleJunk { get { return GetFlag("Dad Hide Junk"); } set { SetFlag("Dad Hide Junk", value); } }
    
    /// <summary>
    /// Stolen and returned are two keys, so both can be true together. Going back to "not stolen"
    /// is not implied by DadTyreHasBeenReturned here.
    /// </summary>
    public static bool DadTyreHasBeenStolen { get { return GetFlag("Dad Tyre Has Been Stolen"); } set { SetFlag("Dad Tyre Has Been Stolen", value); } }
    public static bool DadTyreHasBeenReturned { get { return GetFlag("Dad Tyre Has Been Returned"); } set { SetFlag("Dad Tyre Has Been Returned", value); } }
    
    public static bool DadBikeIsFixed { get { return GetFlag("Dad Bike Is Fixed"); } set { SetFlag("Dad Bike Is Fixed", value); } }
    
    /// <summary>
    /// DadGoneToWorkAgain has its own key and is not a counter. A third trip would need another
    /// flag; this class has no number for it.
    /// </summary>
    public static bool DadGoneToWorkAgain { get { return GetFlag("Dad Gone To Work Again"); } set { SetFlag("Dad Gone To Work Again", value); } }
    
    public static bool DadDrivenThroughCity { get { return GetFlag("Dad Driven Through City"); } set { SetFlag("Dad Driven Through City", value); } }
    public static bool DadHasUsedToilet { get { return GetFlag("Dad Has Used Toilet"); } set { SetFlag("Dad Has Used Toilet", value); } }
    
    public static bool DadDrivenThroughDesertRoad { get { return GetFlag("Dad Driven Through Desert Road"); } set { SetFlag("Dad Driven Through Desert Road", value); } }
    
    public static bool DadArrivedAtJunkyard { get { return GetFlag("Dad Arrived At Junkyard"); } set { SetFlag("Dad Arrived At Junkyard", value); } }
    /// <summary>
    /// The literal is "Dad Has Left Junkyard", with "Has" that the property name lacks.
    /// </summary>
    public static bool DadLeftJunkyard { get { return GetFlag("Dad Has Left Junkyard"); } set { SetFlag("Dad Has Left Junkyard", value); } }
    
    /// <summary>
    /// The property name drops "Dad", but the key "Dad Driven Back Through City" keeps it. It is
    /// separate from "Dad Driven Through City" on DadDrivenThroughCity.
    /// </summary>
    public static bool DrivenBackThroughCity { get { return GetFlag("Dad Driven Back Through City"); } set { SetFlag("Dad Driven Back Through City", value); } }
    
    /// <summary>
    /// The illness flags are separate booleans; DadIsSicker does not imply DadSickInside or
    /// DadHasFainted in this class.
    /// </summary>
    public static bool DadHasFainted { get { return GetFlag("Dad Has Fainted"); } set { SetFlag("Dad Has Fainted", value); } }
    public static bool DadSickInside { get { return GetFlag("Dad Sick Inside"); } set { SetFlag("Dad Sick Inside", value); } }
    public static bool GaveDadCake { get { return GetFlag("Gave Dad Cake"); } set { SetFlag("Gave Dad Cake", value); } }
    public static bool DadIsSicker { get { return GetFlag("Dad Is Sicker"); } set { SetFlag("Dad Is Sicker", value); } }
    public static bool DadSickCutsceneFinished { get { return GetFlag("Dad Sick Cutscene Finished"); } set { SetFlag("Dad Sick Cutscene Finished", value); } }
    /// <summary>
    /// DadHasOpenedShed and DadHasShownShed are two keys, so opening and showing the shed are
    /// recorded separately.
    /// </summary>
    public static bool DadHasOpenedShed { get { return GetFlag("Dad Has Opened Shed"); } set { SetFlag("Dad Has Opened Shed", value); } }
    public static bool DadHasShownShed { get { return GetFlag("Dad Has Shown Shed"); } set { SetFlag("Dad Has Shown Shed", value); } }
    
    /// <summary>
    /// The Ant flags below each name one step. Being separate booleans, several can be true at once
    /// and none is cleared when a later one is set.
    /// </summary>
    public static bool BangingAtDoor { get { return GetFlag("Banging At Door"); } set { SetFlag("Banging At Door", value); } }
    public static bool AntInvitedDropsy { get { return GetFlag("Ant Invited Dropsy"); } set { SetFlag("Ant Invited Dropsy", value); } }
    public static bool AntWalkedToPlains { get { return GetFlag("Ant Walked To Plains"); } set { SetFlag("Ant Walked To Plains", value); } }
    public static bool AntWalkedToObelisks { get { return GetFlag("Ant Walked To Obelisks"); } set { SetFlag("Ant Walked To Obelisks", value); } }
    public static bool AntSeenAtObelisks { get { return GetFlag("Ant Seen At Obelisks"); } set { SetFlag("Ant Seen At Obelisks", value); } }
    
    /// <summary>
    /// Keys read "Birdman Has Gone To Argue", "Birdman Has Argued" and "Birdman Has Ditched Mask",
    /// each with words the property names leave out. Get and Set must use these longer literals.
    /// </summary>
    public static bool BirdmanGoneToArgue { get { return GetFlag("Birdman Has Gone To Argue"); } set { SetFlag("Birdman Has Gone To Argue", value); } }
    public static bool BirdmanArgued { get { return GetFlag("Birdman Has Argued"); } set { SetFlag("Birdman Has Argued", value); } }
    public static bool BirdmanDitchedMask { get { return GetFlag("Birdman Has Ditched Mask"); } set { SetFlag("Birdman Has Ditched Mask", value); } }
    
    /// <summary>
    /// The flower and flowerpot flags are independent. FlowerHasBeenPlanted does not clear
    /// FlowerHasBeenDug, and the item flags DropsyHasFlower and DropsyHasFlowerWithSoil above are
    /// untouched by any of them.
    /// </summary>
    public static bool FlowerGirlShownFlowers { get { return GetFlag("Flower Girl Has Been Shown Flowers"); } set { SetFlag("Flower Girl Has Been Shown Flowers", value);} }
    public static bool FlowerHasBeenDug { get { return GetFlag("Flower Has Been Dug"); } set { SetFlag("Flower Has Been Dug", value);} }
    public static bool FlowerHasBeenPlanted { get { return GetFlag("Flower Has Been Planted"); } set { SetFlag("Flower Has Been Planted", value);} }
    public static bool FlowerpotHasFallen { get { return GetFlag("Flowerpot Has Fallen"); } set { SetFlag("Flowerpot Has Fallen", value);} }
    public static bool FlowerpotHasBeenTaken { get { return GetFlag("Flowerpot Has Been Taken"); } set { SetFlag("Flowerpot Has Been Taken", value);} }
    
    /// <summary>
    /// Both tyre steps are separate keys from DadTyreHasBeenStolen and DadTyreHasBeenReturned.
    /// Showing or attaching a tyre does not update the Dad tyre flags here.
    /// </summary>
    public static bool ShowedAirportGuardTyre { get { return GetFlag("Showed Airport Guard Tyre"); } set { SetFlag("Showed Airport Guard Tyre", value);} }
    public static bool AttachedRascalTyre { get { return GetFlag("Attached Rascal Tyre"); } set { SetFlag("Attached Rascal Tyre", value);} }
    
    /// <summary>
    /// The alien purchase, the crystals and feeding are three keys. FedAlien is not set by buying,
    /// and the crystals flag is not cleared by feeding.
    /// </summary>
    public static bool BoughtAlienCall { get { return GetFlag("Bought Alien Call"); } set { SetFlag("Bought Alien Call", value);} }
    public static bool DropsyHasCrystals { get { return GetFlag("Dropsy Has Crystals"); } set { SetFlag("Dropsy Has Crystals", value);} }
    public static bool FedAlien { get { return GetFlag("Fed Alien"); } set { SetFlag("Fed Alien", value);} }
    
    /// <summary>
    /// Holding and giving the rings are separate. Setting DropsyHasGivenRings leaves DropsyHasRings
    /// as it was unless a caller also writes it false.
    /// </summary>
    public static bool DropsyHasRings { get { return GetFlag("Dropsy Has Rings"); } set { SetFlag("Dropsy Has Rings", value);} }
    public static bool DropsyHasGivenRings { get { return GetFlag("Dropsy Has Given Rings"); } set { SetFlag("Dropsy Has Given Rings", value);} }
    
    /// <summary>
    /// The two plate flags are separate keys, so one side can be caked without the other.
    /// </summary>
    public static bool JunkyardLeftPlateCaked { get { return GetFlag("Junkyard Left Plate Caked"); } set { SetFlag("Junkyard Left Plate Caked", value); } }
    public static bool JunkyardRightPlateCaked { get { return GetFlag("Junkyard Right Plate Caked"); } set { SetFlag("Junkyard Right Plate Caked", value); } }
    /// <summary>
    /// The junkyard prefix on these two property names is not in their keys. The literals are
    /// "Dropsy Has Rotten Snack Cake" and "Mousy Was Chased".
    /// </summary>
    public static bool JunkyardDropsyHasRottenSnackCake { get { return GetFlag("Dropsy Has Rotten Snack Cake"); } set { SetFlag("Dropsy Has Rotten Snack Cake", value); } }
    public static bool JunkyardRatChasedMousy { get { return GetFlag("Mousy Was Chased"); } set { SetFlag("Mousy Was Chased", value); } }
    
    /// <summary>
    /// The crane control keys are "Crane Move Left" and "Crane Move Down", not "Controls". Each
    /// direction is a single boolean, so it holds only two states.
    /// </summary>
    public static bool CraneFirstTime { get { return GetFlag("Crane First Time"); } set { SetFlag("Crane First Time", value); } }
    public static bool CraneControlsLeft { get { return GetFlag("Crane Move Left"); } set { SetFlag("Crane Move Left", value); } }
    public static bool CraneControlsDown { get { return GetFlag("Crane Move Down"); } set { SetFlag("Crane Move Down", value); } }
    public static bool CraneIsCarryingJunk { get { return GetFlag("Crane Carrying Junk"); } set { SetFlag("Crane Carrying Junk", value); } }
    public static bool CraneTubHasFallen { get { return GetFlag("Crane Tub Has Fallen"); } set { SetFlag("Crane Tub Has Fallen", value); } }
    /// <summary>
    /// TramIsEmpty and TramAtJunkyard are independent keys; the tram's location and load are
    /// tracked separately.
    /// </summary>
    public static bool TramIsEmpty { get { return GetFlag("Tram Is Empty"); } set { SetFlag("Tram Is Empty", value); } }
    public static bool TramAtJunkyard { get { return GetFlag("Tram At Junkyard"); } set { SetFlag("Tram At Junkyard", value); } }
    /// <summary>
    /// Each ingredient is its own flag. JunkSoupFinished is a separate key, not computed from the
    /// four Has flags, so it stays false until written.
    /// </summary>
    public static bool JunkHelperHasTomato { get { return GetFlag("Junk Helper Has Tomato"); } set { SetFlag("Junk Helper Has Tomato", value); } }
    public static bool JunkHelperHasGarlic { get { return GetFlag("Junk Helper Has Garlic"); } set { SetFlag("Junk Helper Has Garlic", value); } }
    public static bool JunkHelperHasBone { get { return GetFlag("Junk Helper Has Bone"); } set { SetFlag("Junk Helper Has Bone", value); } }
    public static bool JunkHelperHasSkeleton { get { return GetFlag("Junk Helper Has Skeleton"); } set { SetFlag("Junk Helper Has Skeleton", value); } }
    public static bool JunkSoupFinished { get { return GetFlag("Junk Soup Finished"); } set { SetFlag("Junk Soup Finished", value); } }
    public static bool JunkKingHappy { get { return GetFlag("Junk King Happy"); } set { SetFlag("Junk King Happy", value); } }
    
    /// <summary>
    /// Checking the engine, talking to the drummer and the drummer fixing it are three keys, with
    /// no order kept between them here.
    /// </summary>
    public static bool DropsyCheckedEngine { get { return GetFlag("Dropsy Checked Engine"); } set { SetFlag("Dropsy Checked Engine", value); } }
    public static bool DropsyTalkedToDrummer { get { return GetFlag("Dropsy Talked To Drummer"); } set { SetFlag("Dropsy Talked To Drummer", value); } }
    public static bool DrummerFixedEngine { get { return GetFlag("Drummer Fixed Engine"); } set { SetFlag("Drummer Fixed Engine", value); } }
    public static bool RecordClerkImpressed { get { return GetFlag("Record Clerk Impressed"); } set { SetFlag("Record Clerk Impressed", value); } }
    
    /// <summary>
    /// BandHasJob and BandFinishedPlaying are separate. Setting the second does not clear the
    /// first.
    /// </summary>
    public static bool BandHasJob { get { return GetFlag("Band Has Job"); } set { SetFlag("Band Has Job", value); } }
    public static bool BandFinishedPlaying { get { return GetFlag("Band Finished Playing"); } set { SetFlag("Band Finished Playing", value); } }
    
    /// <summary>
    /// PatronizedBootlegger and BootleggerArrested are independent booleans; an arrest does not
    /// reset the patronage flag here.
    /// </summary>
    public static bool PatronizedBootlegger { get { return GetFlag("Patronized Bootlegger"); } set { SetFlag("Patronized Bootlegger", value); } }
    public static bool BootleggerArrested { get { return GetFlag("Bootlegger Arrested"); } set { SetFlag("Bootlegger Arrested", value); } }
    
    /// <summary>
    /// The signature is tracked in three keys: asked for, held by Dropsy, held by the girl. Handing
    /// it over needs two writes, DropsyHasBassistSignature false and StoopGirlHasSignature true,
    /// because no single property does both.
    /// </summary>
    public static bool StoopGirlAskedForSignature { get { return GetFlag("Stoop Girl Asked For Signature"); } set { SetFlag("Stoop Girl Asked For Signature", value); } }
    public static bool DropsyHasBassistSignature { get { return GetFlag("Dropsy Has Bassist Signature"); } set { SetFlag("Dropsy Has Bassist Signature", value); } }
    public static bool StoopGirlHasSignature { get { return GetFlag("Stoop Girl Has Signature"); } set { SetFlag("Stoop Girl Has Signature", value); } }
    
    /// <summary>
    /// Page keys follow "Tome Page N Placed", so page 4 is "Tome Page 4 Placed", not a string built
    /// from the RedClay property names. Pages 1 to 6 are fixed properties with no indexed form.
    /// </summary>
    public static bool RedClayTomePage1 { get { return GetFlag("Tome Page 1 Placed"); } set { SetFlag("Tome Page 1 Placed", value); } }
    public static bool RedClayTomePage2 { get { return GetFlag("Tome Page 2 Placed"); } set { SetFlag("Tome Page 2 Placed", value); } }
    public static bool RedClayTomePage3 { get { return GetFlag("Tome Page 3 Placed"); } set { SetFlag("Tome Page 3 Placed", value); } }
    public static bool RedClayTomePage4 { get { return GetFlag("Tome Page 4 Placed"); } set { SetFlag("Tome Page 4 Placed", value); } }
    public static bool RedClayTomePage5 { get { return GetFlag("Tome Page 5 Placed"); } set { SetFlag("Tome Page 5 Placed", value); } }
    public static bool RedClayTomePage6 { get { return GetFlag("Tome Page 6 Placed"); } set { SetFlag("Tome Page 6 Placed", value); } }
    /// <summary>
    /// The three spread flags are separate booleans, so more than one can be true at once unless
    /// callers clear the others. The keys read "Tome On Spread N".
    /// </summary>
    public static bool RedClayTomeSpread1 { get { return GetFlag("Tome On Spread 1"); } set { SetFlag("Tome On Spread 1", value); } }
    public static bool RedClayTomeSpread2 { get { return GetFlag("Tome On Spread 2"); } set { SetFlag("Tome On Spread 2", value); } }
    public static bool RedClayTomeSpread3 { get { return GetFlag("Tome On Spread 3"); } set { SetFlag("Tome On Spread 3", value); } }
    /// <summary>
    /// The repaired key is "Tome Has Been Repaired". It is not derived from the six page flags, so
    /// all pages placed does not make it true here.
    /// </summary>
    public static bool RedClayTempleTomeRepaired { get { return GetFlag("Tome Has Been Repaired"); } set { SetFlag("Tome Has Been Repaired", value); } }
    
    /// <summary>
    /// The generator, shaman and picture flags are independent. GeneratorIsOn is a plain boolean
    /// with no link to HasSeenGenerator or ShamanIsScared.
    /// </summary>
    public static bool HasSeenGenerator { get { return GetFlag("Has Seen Generator"); } set { SetFlag("Has Seen Generator", value); } }
    public static bool DropsyHasShownShamanPicture { get { return GetFlag("Dropsy Has Shown Shaman Picture"); } set { SetFlag("Dropsy Has Shown Shaman Picture", value); } }
    /// <summary>
    /// Each picture half is a separate key; holding both halves does not set
    /// DropsyHasShownShamanPicture.
    /// </summary>
    public static bool DropsyHasPictureHalf1 { get { return GetFlag("Dropsy Has Picture Half 1"); } set { SetFlag("Dropsy Has Picture Half 1", value); } }
    public static bool DropsyHasPictureHalf2 { get { return GetFlag("Dropsy Has Picture Half 2"); } set { SetFlag("Dropsy Has Picture Half 2", value); } }
    public static bool ShamanIsScared { get { return GetFlag("Shaman Is Scared"); } set { SetFlag("Shaman Is Scared", value); } }
    public static bool GeneratorIsOn { get { return GetFlag("Generator Is On"); } set { SetFlag("Generator Is On", value); } }
    public static bool AlbumIsOnGround { get { return GetFlag("Album Is On Ground"); } set { SetFlag("Album Is On Ground", value); } }
    
    /// <summary>
    /// ForemanBoatTrip and ForemanIsFollowingDropsy are separate keys; the follow state is not
    /// cleared by starting the trip.
    /// </summary>
    public static bool ForemanBoatTrip { get { return GetFlag("Foreman Boat Trip"); } set { SetFlag("Foreman Boat Trip", value); } }
    public static bool ForemanIsFollowingDropsy { get { return GetFlag("Foreman Is Following Dropsy"); } set { SetFlag("Foreman Is Following Dropsy", value); } }
    /// <summary>
    /// BrothersReunited and RCBrothersReunited use different keys, "Brothers Reunited" and "RC
    /// Brothers Reunited", so they are two flags.
    /// </summary>
    public static bool BrothersReunited { get { return GetFlag("Brothers Reunited"); } set { SetFlag("Brothers Reunited", value); } }
    
    public static bool RCBrothersReunited { get { return GetFlag("RC Brothers Reunited"); } set { SetFlag("RC Brothers Reunited", value); } }
    
    /// <summary>
    /// The broken crank and the two working cranks are three keys. DropsyHasCrank1 does not clear
    /// DropsyHasBrokenMineCrank.
    /// </summary>
    public static bool DropsyHasBrokenMineCrank { get { return GetFlag("Dropsy Has Broken Mine Crank"); } set { SetFlag("Dropsy Has Broken Mine Crank", value); } }
    public static bool DropsyHasCrank1 { get { return GetFlag("Dropsy Has Crank 1"); } set { SetFlag("Dropsy Has Crank 1", value); } }
    public static bool DropsyHasCrank2 { get { return GetFlag("Dropsy Has Crank 2"); } set { SetFlag("Dropsy Has Crank 2", value); } }
    /// <summary>
    /// Using a crank is tracked apart from holding it. MineUsedCrank1 can be true while
    /// DropsyHasCrank1 is still true, unless a caller clears it.
    /// </summary>
    public static bool MineUsedCrank1 { get { return GetFlag("Mine Used Crank 1"); } set { SetFlag("Mine Used Crank 1", value); } }
    public static bool MineUsedCrank2 { get { return GetFlag("Mine Used Crank 2"); } set { SetFlag("Mine Used Crank 2", value); } }
    /// <summary>
    /// Opening and examining the mine, the two vents, the tramway door and the turret are all
    /// independent booleans; none is computed from the crank flags.
    /// </summary>
    public static bool DropsyHasOpenedMine { get { return GetFlag("Dropsy Has Opened Mine"); } set { SetFlag("Dropsy Has Opened Mine", value); } }
    public static bool DropsyHasExaminedMine { get { return GetFlag("Dropsy Has Examined Mine"); } set { SetFlag("Dropsy Has Examined Mine", value); } }
    public static bool MineLeftVentKnocked { get { return GetFlag("Mine Left Vent Knocked"); } set { SetFlag("Mine Left Vent Knocked", value); } }
    public static bool MineRightVentKnocked { get { return GetFlag("Mine Right Vent Knocked"); } set { SetFlag("Mine Right Vent Knocked", value); } }
    public static bool MineTramwayDoorOpened { get { return GetFlag("Mine Tramway Door Opened"); } set { SetFlag("Mine Tramway Door Opened", value); } }
    public static bool MineTurretChewed { get { return GetFlag("Mine Turret Chewed"); } set { SetFlag("Mine Turret Chewed", value); } }
    
    /// <summary>
    /// DropsyHasTakenJob and DropsyIsTired are separate keys; tiredness is not derived from the job
    /// here.
    /// </summary>
    public static bool DropsyHasTakenJob { get { return GetFlag("Dropsy Has Taken Job"); } set { SetFlag("Dropsy Has Taken Job", value); } }
    public static bool DropsyIsTired { get { return GetFlag("Dropsy Is Tired"); } set { SetFlag("Dropsy Is Tired", value); } }
    
    /// <summary>
    /// Keys read "Training Eughh Complete" and so on, not the property names. FinalTrainingComplete
    /// is its own key and is not calculated as all three trainings done.
    /// </summary>
    public static bool TrainedEughh { get { return GetFlag("Training Eughh Complete"); } set { SetFlag("Training Eughh Complete", value); } }
    public static bool TrainedMousy { get { return GetFlag("Training Mousy Complete"); } set { SetFlag("Training Mousy Complete", value); } }
    public static bool TrainedBirdy { get { return GetFlag("Training Birdy Complete"); } set { SetFlag("Training Birdy Complete", value); } }
    public static bool FinalTrainingComplete { get { return GetFlag("Final Training Complete"); } set { SetFlag("Final Training Complete", value); } }
    
    /// <summary>
    /// The circus flags are independent; DoneCircusAct does not clear OpeningNight or
    /// AntToldDropsyToPerform.
    /// </summary>
    public static bool OpeningNight { get { return GetFlag("Opening Night"); } set { SetFlag("Opening Night", value); } }
    public static bool AntToldDropsyToPerform { get { return GetFlag("Ant Told Dropsy To Perform"); } set { SetFlag("Ant Told Dropsy To Perform", value); } }
    public static bool DoneCircusAct { get { return GetFlag("Done Circus Act"); } set { SetFlag("Done Circus Act", value); } }
    
    /// <summary>
    /// PoliceChase has no companion "over" key, so ending the chase means setting it false.
    /// </summary>
    public static bool PoliceChase { get { return GetFlag("Police Chase"); } set { SetFlag("Police Chase", value); } }
    public static bool EughhHasSniffedStatue { get { return GetFlag("Eughh Has Sniffed Statue"); } set { SetFlag("Eughh Has Sniffed Statue", value); } }
    /// <summary>
    /// EughhGotLost and EughhRescued are two keys; rescue does not reset the lost flag.
    /// </summary>
    public static bool EughhGotLost { get { return GetFlag("Eughh Got Lost"); } set { SetFlag("Eughh Got Lost", value); } }
    public static bool EughhRescued { get { return GetFlag("Eughh Rescued"); } set { SetFlag("Eughh Rescued", value); } }
    public static bool MousyRescued { get { return GetFlag("Mousy Rescued"); } set { SetFlag("Mousy Rescued", value); } }
    /// <summary>
    /// The Birdy flags from here to the grave are each separate. BirdyAtMine is not cleared by
    /// BirdyHasRejoined, so both can be true at once.
    /// </summary>
    public static bool BirdyAskedForHelp { get { return GetFlag("Birdy Asked For Help"); } set { SetFlag("Birdy Asked For Help", value); } }
    public static bool BirdyAtMine { get { return GetFlag("Birdy At Mine"); } set { SetFlag("Birdy At Mine", value); } }
    
    public static bool BirdyHasRejoined { get { return GetFlag("Birdy Has Rejoined"); } set { SetFlag("Birdy Has Rejoined", value); } }
    public static bool DropsyHasBirdysMom { get { return GetFlag("Dropsy Has Birdy's Mom"); } set { SetFlag("Dropsy Has Birdy's Mom", value); } }
    public static bool BirdyHasCried { get { return GetFlag("Birdy Has Cried"); } set { SetFlag("Birdy Has Cried", value); } }
    /// <summary>
    /// The grave steps are dug, set in grave and buried. They are three keys with no order kept
    /// here, so BirdysMomIsBuried can be set before DugPetGrave by a caller.
    /// </summary>
    public static bool DugPetGrave { get { return GetFlag("Dug Pet Grave"); } set { SetFlag("Dug Pet Grave", value); } }
    public static bool BirdysMomSetInGrave { get { return GetFlag("Birdy's Mom Set In Grave"); } set { SetFlag("Birdy's Mom Set In Grave", value); } }
    public static bool BirdysMomIsBuried { get { return GetFlag("Birdy's Mom Is Buried"); } set { SetFlag("Birdy's Mom Is Buried", value); } }
    
    /// <summary>
    /// The hug flags each record one target. Every key is "Hugged " followed by the target's words,
    /// for example HuggedRCVGuard uses "Hugged RCV Guard". The class keeps no list of them, so
    /// counting hugs means reading each property or building each key for Get.
    /// </summary>
    public static bool HuggedDad { get { return GetFlag("Hugged Dad"); } set { SetFlag("Hugged Dad", value); } }
    public static bool HuggedGrave { get { return GetFlag("Hugged Grave"); } set { SetFlag("Hugged Grave", value); } }
    public static bool HuggedEughh { get { return GetFlag("Hugged Eughh"); } set { SetFlag("Hugged Eughh", value); } }
    public static bool HuggedMousy { get { return GetFlag("Hugged Mousy"); } set { SetFlag("Hugged Mousy", value); } }
    public static bool HuggedBirdy { get { return GetFlag("Hugged Birdy"); } set { SetFlag("Hugged Birdy", value); } }
    public static bool HuggedAirportGuard { get { return GetFlag("Hugged Airport Guard"); } set { SetFlag("Hugged Airport Guard", value); } }
    public static bool HuggedAlien { get { return GetFlag("Hugged Alien"); } set { SetFlag("Hugged Alien", value); } }
    public static bool HuggedAlienDude { get { return GetFlag("Hugged Alien Dude"); } set { SetFlag("Hugged Alien Dude", value); } }
    public static bool HuggedAnt { get { return GetFlag("Hugged Ant"); } set { SetFlag("Hugged Ant", value); } }
    public static bool HuggedBassist { get { return GetFlag("Hugged Bassist"); } set { SetFlag("Hugged Bassist", value); } }
    public static bool HuggedBeggar { get { return GetFlag("Hugged Beggar"); } set { SetFlag("Hugged Beggar", value); } }
    public static bool HuggedBirdman { get { return GetFlag("Hugged Birdman"); } set { SetFlag("Hugged Birdman", value); } }
    public static bool HuggedBootlegger { get { return GetFlag("Hugged Bootlegger"); } set { SetFlag("Hugged Bootlegger", value); } }
    public static bool HuggedBouncer { get { return GetFlag("Hugged Bouncer"); } set { SetFlag("Hugged Bouncer", value); } }
    /// <summary>
    /// Several hug targets are objects rather than people, such as the clown car and the fridge.
    /// They are still plain keys of the same "Hugged " form.
    /// </summary>
    public static bool HuggedClownCar { get { return GetFlag("Hugged Clown Car"); } set { SetFlag("Hugged Clown Car", value); } }
    public static bool HuggedCop { get { return GetFlag("Hugged Cop"); } set { SetFlag("Hugged Cop", value); } }
    public static bool HuggedCostumeShopOwner { get { return GetFlag("Hugged Costume Shop Owner"); } set { SetFlag("Hugged Costume Shop Owner", value); } }
    public static bool HuggedDrummer { get { return GetFlag("Hugged Drummer"); } set { SetFlag("Hugged Drummer", value); } }
    public static bool HuggedFBIGuy { get { return GetFlag("Hugged FBI Guy"); } set { SetFlag("Hugged FBI Guy", value); } }
    public static bool HuggedFishies { get { return GetFlag("Hugged Fishies"); } set { SetFlag("Hugged Fishies", value); } }
    public static bool HuggedFlowerGirl { get { return GetFlag("Hugged Flower Girl"); } set { SetFlag("Hugged Flower Girl", value); } }
    public static bool HuggedForeman { get { return GetFlag("Hugged Foreman"); } set { SetFlag("Hugged Foreman", value); } }
    public static bool HuggedFridge { get { return GetFlag("Hugged Fridge"); } set { SetFlag("Hugged Fridge", value); } }
    public static bool HuggedGnome { get { return GetFlag("Hugged Gnome"); } set { SetFlag("Hugged Gnome", value); } }
    public static bool HuggedHipster { get { return GetFlag("Hugged Hipster"); } set { SetFlag("Hugged Hipster", value); } }
    public static bool HuggedHomelessLady { get { return GetFlag("Hugged Homeless Lady"); } set { SetFlag("Hugged Homeless Lady", value); } }
    public static bool HuggedHydrantBot { get { return GetFlag("Hugged Hydrant Bot"); } set { SetFlag("Hugged Hydrant Bot", value); } }
    public static bool HuggedJunkHelper { get { return GetFlag("Hugged Junk Helper"); } set { SetFlag("Hugged Junk Helper", value); } }
    public static bool HuggedJunkKing { get { return GetFlag("Hugged Junk King"); } set { SetFlag("Hugged Junk King", value); } }
    public static bool HuggedMannequin { get { return GetFlag("Hugged Mannequin"); } set { SetFlag("Hugged Mannequin", value); } }
    public static bool HuggedMutantBird { get { return GetFlag("Hugged Mutant Bird"); } set { SetFlag("Hugged Mutant Bird", value); } }
    public static bool HuggedNurse { get { return GetFlag("Hugged Nurse"); } set { SetFlag("Hugged Nurse", value); } }
    /// <summary>
    /// The three obelisk hugs are separate keys ending in the area name, so hugging one leaves the
    /// others false.
    /// </summary>
    public static bool HuggedObeliskDesert { get { return GetFlag("Hugged Obelisk Desert"); } set { SetFlag("Hugged Obelisk Desert", value); } }
    public static bool HuggedObeliskForest { get { return GetFlag("Hugged Obelisk Forest"); } set { SetFlag("Hugged Obelisk Forest", value); } }
    public static bool HuggedObeliskPlains { get { return GetFlag("Hugged Obelisk Plains"); } set { SetFlag("Hugged Obelisk Plains", value); } }
    public static bool HuggedPlantThing { get { return GetFlag("Hugged Plant Thing"); } set { SetFlag("Hugged Plant Thing", value); } }
    public static bool HuggedPotty { get { return GetFlag("Hugged Potty"); } set { SetFlag("Hugged Potty", value); } }
    public static bool HuggedPreacher { get { return GetFlag("Hugged Preacher"); } set { SetFlag("Hugged Preacher", value); } }
    public static bool HuggedPriestess { get { return GetFlag("Hugged Priestess"); } set { SetFlag("Hugged Priestess", value); } }
    public static bool HuggedRCVGuard { get { return GetFlag("Hugged RCV Guard"); } set { SetFlag("Hugged RCV Guard", value); } }
    public static bool HuggedReceptionist { get { return GetFlag("Hugged Receptionist"); } set { SetFlag("Hugged Receptionist", value); } }
    public static bool HuggedRecordStoreClerk { get { return GetFlag("Hugged Record Store Clerk"); } set { SetFlag("Hugged Record Store Clerk", value); } }
    public static bool HuggedSadTree { get { return GetFlag("Hugged Sad Tree"); } set { SetFlag("Hugged Sad Tree", value); } }
    public static bool HuggedSecurityRobot { get { return GetFlag("Hugged Security Robot"); } set { SetFlag("Hugged Security Robot", value); } }
    public static bool HuggedShaman { get { return GetFlag("Hugged Shaman"); } set { SetFlag("Hugged Shaman", value); } }
    /// <summary>
    /// The key spells "Snack Kun" with a space, as the literal shows. Get must use that form.
    /// </summary>
    public static bool HuggedSnackKun { get { return GetFlag("Hugged Snack Kun"); } set { SetFlag("Hugged Snack Kun", value); } }
    public static bool HuggedSnackGuard { get { return GetFlag("Hugged Snack Guard"); } set { SetFlag("Hugged Snack Guard", value); } }
    public static bool HuggedSquirrel { get { return GetFlag("Hugged Squirrel"); } set { SetFlag("Hugged Squirrel", value); } }
    /// <summary>
    /// The two stoop girl hugs use keys ending " 1" and " 2". They are separate flags, not one flag
    /// with a count.
    /// </summary>
    public static bool HuggedStoopGirl1 { get { return GetFlag("Hugged Stoop Girl 1"); } set { SetFlag("Hugged Stoop Girl 1", value); } }
    public static bool HuggedStoopGirl2 { get { return GetFlag("Hugged Stoop Girl 2"); } set { SetFlag("Hugged Stoop Girl 2", value); } }
    /// <summary>
    /// The property says TollBooth, but the key has a space, "Hugged Toll Booth". It is unrelated
    /// to TollboothOpen and DropsyHasOpenedTollbooth above.
    /// </summary>
    public static bool HuggedTollBooth { get { return GetFlag("Hugged Toll Booth"); } set { SetFlag("Hugged Toll Booth", value); } }
    public static bool HuggedThorHead { get { return GetFlag("Hugged Thor Head"); } set { SetFlag("Hugged Thor Head", value); } }
    public static bool HuggedThorVsVampire { get { return GetFlag("Hugged Thor Vs Vampire"); } set { SetFlag("Hugged Thor Vs Vampire", value); } }
    public static bool HuggedTurret { get { return GetFlag("Hugged Turret"); } set { SetFlag("Hugged Turret", value); } }
    public static bool HuggedVocalist { get { return GetFlag("Hugged Vocalist"); } set { SetFlag("Hugged Vocalist", value); } }
    /// <summary>
    /// HuggedRCVBros is the last property. Adding a new hug target means adding a property of the
    /// same shape with a fresh literal, because no key here is generated from a name.
    /// </summary>
    public static bool HuggedRCVBros { get { return GetFlag("Hugged RCV Bros"); } set { SetFlag("Hugged RCV Bros", value); } }
}
