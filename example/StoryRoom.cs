/*
 * The host's part for the room "room_story" (reached through its door in the house): the objects that
 * the story scripts and the achievements need, made with the game's own classes and their fields set
 * as a scene sets them. Along the floor: Alonzo's after-dig dialog at 1.5 (shown once the dig of the
 * puzzle room has saved slot 156; it unlocks the chapter achievement, and the basement door at 101 then
 * only tells that it is shut: it needs an item that no one has), a telescope at 3 whose pickup
 * gives the input back, the door to the chapter's end at 4.5, the well at 6 for the ghost, whose
 * keeper's dialog runs when it is first possessed and lets it move (moveable-well achievement).
 * Save ids 400-403.
 */
using UnityEngine;

public static class StoryRoom {
	static GameObject M(string name, float x) {
		GameObject go = Program.Make(name, x, -1);
		go.transform.localScale = new Vector3(0.6f, 0.6f, 1);
		return go;
	}

	public static void Build() {
		// After the dig: the dialog replaces the way to the basement, whose door only tells it is shut.
		GameObject alonzo = M("alonzoAfterDig", 1.5f);
		TriggerDialog after = Program.Dialog(alonzo, "ALONZO", 400);
		after.isActive = false;
		ch1_gh1_afterDialog_finishDialog afterFinish = alonzo.AddComponent<ch1_gh1_afterDialog_finishDialog>();
		after.FinishDiag = afterFinish;
		ch1_gh1_afterdigDialog_save afterSave = alonzo.AddComponent<ch1_gh1_afterdigDialog_save>();
		afterSave.enterBasement = Program.Door("basement", 100, "ch0_over2_house", 6, TriggerChangeScene.doorIds.two);
		TriggerDoor shut = afterSave.shopwFalseEnterBasementMsg = M("basementShut", 101).AddComponent<TriggerDoor>();
		shut.isActive = false; shut.references = new GameObject[0]; shut.myButtonText = "TRIGGER_INSPECT";
		shut.needItemToActivate = true; shut.itemUsedToActivate = "NA"; shut.itemMsgWhenNoItem = "INSPECT_BASEMENT_SHUT";

		// The well: its keeper's dialog, linked to it, lets the possessed well move.
		GameObject wellBody = Program.Make("well", 6, -1);
		wellBody.AddComponent<Rigidbody>(); wellBody.AddComponent<tk2dSprite>();
		GameObject wellTrigger = M("well_trigger", 6);
		wellTrigger.transform.parent = wellBody.transform;
		ch1_well_move well = wellTrigger.AddComponent<ch1_well_move>();
		well.cameraFollowObj = wellBody; well.triggerCollider = TriggerBasic.triggerReactsWith.ghost;
		TriggerDialog keeper = well.dialog = Program.Dialog(M("wellKeeper", 7.5f), "WELL_KEEPER", 401);
		keeper.triggerCollider = TriggerBasic.triggerReactsWith.none;
		well_canMoveAgain wellFinish = keeper.gameObject.AddComponent<well_canMoveAgain>();
		wellFinish.wellScript = well; keeper.FinishDiag = wellFinish;

		// The telescope: picking it up hands the input back.
		ItemPickup telescope = Program.Item("telescope", 3, ItemPickup.itemType.TELESCOPE, 402);
		telescope.actionAfterPickup = telescope.gameObject.AddComponent<ch4_over2_gotTelescope>();

		// The end of the chapter.
		Program.Door("door_end", 4.5f, "ch1_end", 1, TriggerChangeScene.doorIds.two);
	}

	// The chapter's end: its dialog starts at once and, when read, leads back to the menu.
	public static void BuildEnd() {
		GameObject go = M("ending", 0);
		TriggerDialog end = Program.Dialog(go, "", 403);
		go.AddComponent<ch1_end>().dialog = end;
		ch1_end_backToMenu back = go.AddComponent<ch1_end_backToMenu>();
		back.triggDial = end; end.FinishDiag = back;
	}
}
