/*
 * Holds constant string keys and static fields that any script can read or write directly,
 * including a four-slot ammo array that starts at zero.
 */
using UnityEngine;

public class MainConfigs : MonoBehaviour {
	public const string ES2KEY_SENSITIVE = "es2Sensitive"; 
	public const string ES2KEY_LEVEL = "es2Level"; 
	public const string ES2KEY_SUPPORT = "es2Support"; 
	public const string ES2KEY_AMMO = "es2ammo"; 
	public const string ES2KEY_SOUND = "es2sound";
	public static float sensitiveJoystick;
	public static int[] ammo = new int[4] {0,0,0,0};
	public static bool soundEnable;
	public static int levelGame;
	public static int countSuppot;
}
