using UnityEngine;

/// <summary>
/// The state that the level's scripts share. Static fields keep their values across scene loads.
/// </summary>
public class Global {

	public static bool isSucess = false;
	public static bool isPause = false;
	public static bool isleveleClear = false;
	public static bool attack = false;
	public static bool attackOnPlayer = false;
	public static bool selectGuns = false;
	public static bool perachute = false;
	public static bool ads = false;
	public static bool gun2 = false;
	public static bool gun3 = false;
	public static bool gun4 = false;
	public static float playerHealth = 200f;
	public static int enemyCounter = 0;
}
