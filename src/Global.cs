/// <summary>
/// Static flags and one counter; scene loads keep their values.
/// </summary>
public class Global {

	public static bool attack;

	public static bool isSucess;

	public static bool attackOnPlayer;

	public static bool selectGuns;

	public static bool perachute;

	public static bool adbuddzibool;

	public static int enemyCounter;
}
