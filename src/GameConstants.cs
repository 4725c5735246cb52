/*
 * Holds the string names shared by the scripts, such as scene names, object tags, keys and
 * identifiers, plus a level count. Every member is static but neither const nor readonly, so any
 * script can reassign one at runtime, and every reader then sees the new value.
 */
using UnityEngine;

public static class GameConstants 
{
	/// <summary>
	/// GameSplash loads the scene named by MainMenuScene, so this must match a scene included in
	/// the build.
	/// </summary>
	public static string MainMenuScene = "MainMenu";
	public static string GamePlayScene = "Gameplay";
	public static string MapTag = "MapCanvas";
	public static string RateUsCounter = "RateUsCounter";
	public static string UserHasRatedBefore = "UserRated";
	public static string PlayerTag = "Player";


    public static string LevelSelected = "LevelSelected";
    public static string BunnyHop      = "bunnyhop";
    public static string BackFlip360   = "backflip360";
    public static string BikeRiderTag  = "Rider";
    public static string Sound         = "Sound";
    public static string Music         = "Music";
    public static string MapCamera     = "MapCamera";
    public static string VehicleSelected = "VehicleSelected";
    public static string LevelsUnlocked = "LevelsUnlocked";
    public static string UnlockAll     = "com.ixvorio.citybicyclestunts2017.unlockall";
    public static string RemoveAds     = "com.ixvorio.citybicyclestunts2017.removeads";
    public static string RateUs        = "RateUs";

    public static string RollingIn = "LevelCardRollingIn";
    public static string RollingOut = "LevelCardRollingOut";

	public static int NumberOfLevels = 10;
	public static string Mode = "Mode";
	/// <summary>
	/// There is one key per axis: PX, PY and PZ for a position, and EX, EY and EZ for Euler angles.
	/// </summary>
	public static string PX = "PosX";
	public static string PY = "PosY";
	public static string PZ = "PosZ";
	public static string EX = "EulerX";
	public static string EY = "EulerY";
	public static string EZ = "EulerZ";
    public static string CheckpointCounter = "CheckPointNumber";

    public static string Coins = "Coins";

    public static string Vehicle01 = "Vehicle01";
    public static string Vehicle02 = "Vehicle02";

    
}
