/// <summary>
/// Exposes fixed-key string entries of GameState as read-write properties.
/// </summary>
public class Strings {

	public static string SleepScene
	{
		get { return GameState.GetString( "Sleep Scene" ); }
		set { GameState.SetString( "Sleep Scene", value ); }
	}

	public static string TVChannel
	{
		get { return GameState.GetString( "TV Channel" ); }
		set { GameState.SetString( "TV Channel", value ); }
	}
	
	public static string ClownCarScene
	{
		get { return GameState.GetString( "Car Location" ); }
		set { GameState.SetString( "Car Location", value ); }
	}

	public static string ChurchFloorCassette
	{
		get { return GameState.GetString( "Church Floor Cassette" ); }
		set { GameState.SetString( "Church Floor Cassette", value ); }
	}
}
