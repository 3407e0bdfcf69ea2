/*
 * After the dialog, lets the well script move again and unlocks the moveable-well achievement
 * through Steam.
 */
using UnityEngine;

[System.Serializable]
public class well_canMoveAgain : TriggerDialogFinished {

	public ch1_well_move wellScript;

	public override void dialogFinished() {
		wellScript.canMove = true;
		SteamManager.UnlockAchievement( SteamStatsAndAchievements.Achievement_ID.ACH_MOVEABLE_WELL.ToString() );
	}
}
