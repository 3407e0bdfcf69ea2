/*
 * Turns the player's controls into static state that every other script reads each frame: the
 * movement forces per form, the run button, and CURRENT_BUTTON_DOWN holding the KEY_ value of the
 * button pressed this frame ("" when none). Readers may clear CURRENT_BUTTON_DOWN to consume a
 * press. The state is set in Update, which the script execution order runs before the readers'.
 * While a LevelLoader screen is open nothing moves and only the screen's keys get through: KEY_A,
 * and KEY_O in the menu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HandlePlayerInput : MonoBehaviour {
	public static string KEY_O = "O";
	public static string KEY_U = "U";
	public static string KEY_Y = "Y";
	public static string KEY_A = "A";
	public static string KEY_CHANGEFORM = "CHANGEFORM";
	public static string KEY_TRIGGER_UP = "UP";
	public static string KEY_TRIGGER_DOWN = "DOWN";
	public static string KEY_TRIGGER_LEFT = "LEFT";
	public static string KEY_TRIGGER_RIGHT = "RIGHT";
	public static string KEY_TRIGGER_NA = "NA";
	public static string PLATFORM_OUYA = "OUYA";
	public static string ACTIVE_PLATFORM = "PC";

	public static string CURRENT_BUTTON_DOWN = "";
	public static bool IS_RUN_BUTTON_DOWN;
	public static bool ACTION_KEY_PRESSED;

	/// <summary>
	/// Left and down are negative, right and up positive; Player multiplies the ghost forces by its
	/// speed and uses only whether the human ones are non-zero.
	/// </summary>
	public static float FORCE_LEFT_HUMAN, FORCE_RIGHT_HUMAN, FORCE_UP_HUMAN, FORCE_DOWN_HUMAN;
	public static float FORCE_LEFT_GHOST, FORCE_RIGHT_GHOST, FORCE_UP_GHOST, FORCE_DOWN_GHOST;

	public static HandlePlayerInput Current;
	public GameObject VirtualController;

	public virtual void Awake() {
		Current = this;
	}

	public virtual void Update() {
		float left = Input.GetKey("left") ? -1 : 0;
		float right = Input.GetKey("right") ? 1 : 0;
		float up = Input.GetKey("up") ? 1 : 0;
		float down = Input.GetKey("down") ? -1 : 0;
		FORCE_LEFT_HUMAN = FORCE_LEFT_GHOST = left;
		FORCE_RIGHT_HUMAN = FORCE_RIGHT_GHOST = right;
		FORCE_UP_HUMAN = FORCE_UP_GHOST = up;
		FORCE_DOWN_HUMAN = FORCE_DOWN_GHOST = down;
		IS_RUN_BUTTON_DOWN = Input.GetKey("run");

		CURRENT_BUTTON_DOWN = "";
		if (Input.GetKeyDown("O")) CURRENT_BUTTON_DOWN = KEY_O;
		else if (Input.GetKeyDown("U")) CURRENT_BUTTON_DOWN = KEY_U;
		else if (Input.GetKeyDown("Y") || Input.GetKeyDown("inventory")) CURRENT_BUTTON_DOWN = KEY_Y;
		else if (Input.GetKeyDown("A")) CURRENT_BUTTON_DOWN = KEY_A;
		else if (Input.GetKeyDown("ghost")) CURRENT_BUTTON_DOWN = KEY_CHANGEFORM;
		if (LevelLoader.Current && LevelLoader.Current.openScreen != "") {
			cancelForces();
			if (CURRENT_BUTTON_DOWN != KEY_A && (CURRENT_BUTTON_DOWN != KEY_O || LevelLoader.Current.openScreen != LevelLoader.SCREEN_MENU)) CURRENT_BUTTON_DOWN = "";
		}
		ACTION_KEY_PRESSED = CURRENT_BUTTON_DOWN == KEY_O;
	}

	public static void cancelForces() {
		FORCE_LEFT_HUMAN = FORCE_RIGHT_HUMAN = FORCE_UP_HUMAN = FORCE_DOWN_HUMAN = 0;
		FORCE_LEFT_GHOST = FORCE_RIGHT_GHOST = FORCE_UP_GHOST = FORCE_DOWN_GHOST = 0;
		IS_RUN_BUTTON_DOWN = false;
	}
}
