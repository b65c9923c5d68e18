/// <summary>
/// Values shared across scenes: which alien round runs (missions count from 0), the words of the
/// scene names in which the menu music plays on, and the game's store link
/// (its id is a placeholder, as the Google Play ids are).
/// </summary>
public class StaticWord {
	public static bool isMissionMode;
	public static int nowMission;
	public static string[] mainMenu = { "MainMenu" };
	public static string androidMarket = "market://details?id=APPLICATION_ID";
}
