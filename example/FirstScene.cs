/*
 * The host's part for the well, the mansion and Jeremiah's note in the first scene "ch0_over2" (right of
 * the house door at 7.5) and for the items they need, which lie in the house left of its door at 0:
 * the objects made with the game's own classes and their fields set as a scene sets them. The well at
 * 9.5 shows a message while it has no bucket; holding the bucket, O ties it on (saved in slot 233);
 * after the dig of the puzzle room (slot 156) and with the flying hawk the well leads down into
 * room_puzzles. The mansion at 11.5: O shows a face at its window and starts the ghost's dialog, after
 * which U no longer knocks at its door; its door opens (or, in chapter 4, is locked) once the well is
 * finished (slot 236). Jeremiah's note at 13 is there only while the bloody key is held. In the house:
 * bucket at -1, flying hawk at -2.5, bloody key at -4. Save ids 230-232 and 234.
 */
using UnityEngine;

public static class FirstScene {
	static GameObject M(string name, float x, float y = -1) {
		GameObject go = Program.Make(name, x, y);
		go.transform.localScale = new Vector3(0.6f, 0.6f, 1);
		return go;
	}

	static T Msg<T>(string name, float x, string text) where T : TriggerMessage {
		T m = M(name, x).AddComponent<T>();
		m.triggerMessage = text; m.buttonMessage = "TRIGGER_INSPECT";
		return m;
	}

	public static void Build() {
		// The well: its state at the scene's start decides which of its triggers are on.
		GameObject wellGo = M("well", 9.5f);
		ch0_over2_well_bucketAttached well = wellGo.AddComponent<ch0_over2_well_bucketAttached>();
		wellGo.AddComponent<ch0_over2_well_bucketAttached_save>().SAVE_ID = 233;
		well.bucketVisible = M("wellBucket", 9.5f, -0.5f);
		well.bucketVisible.AddComponent<tk2dSprite>(); well.bucketVisible.SetActive(false);
		well.noBucketMsgs = Msg<TriggerMessage>("wellMsg", 9.5f, "INSPECT_OVERWORLD_WELL_NO_BUCKET");
		TriggerDoor attach = well.attachBucketTrigg = M("wellAttach", 9.5f).AddComponent<TriggerDoor>();
		attach.references = new GameObject[0]; attach.actionAfterOpen = well; attach.myButtonText = "TRIGGER_WELL_ATTACH_BUCKET";
		attach.needItemToActivate = true; attach.itemUsedToActivate = ItemPickup.itemType.BUCKET.ToString();
		attach.itemMsgWhenYesItem = "INSPECT_OVERWORLD_WELL_BUCKET_TIED";
		(well.enterWell = Program.Door("wellDown", 9.5f, "room_puzzles", 1, TriggerChangeScene.doorIds.three)).isActive = false;
		TriggerNote note = well.wellFinishedNote = M("wellNote", 9.5f).AddComponent<TriggerNote>();
		note.noteID = 9; note.triggerCollider = TriggerBasic.triggerReactsWith.none;

		// The mansion: the face at the window starts the ghost's dialog, and knocking is over.
		ch0_over2_mansionDialog mansion = well.mansionGhostDialog = Msg<ch0_over2_mansionDialog>("mansion", 11.5f, "INSPECT_MANSION_WINDOW");
		mansion.dialog = Program.Dialog(M("mansionGhost", 11.5f, 0), "MANSION_GHOST", 234);
		mansion.dialog.triggerCollider = TriggerBasic.triggerReactsWith.none;
		TriggerMessage knock = Msg<TriggerMessage>("mansionKnock", 11.5f, "INSPECT_MANSION_KNOCK");
		knock.activatesWith = TriggerMessage.buttonActivatesTrigger.U; knock.buttonMessage = "TRIGGER_KNOCK";
		mansion.disableTriggersWhenActivated = new TriggerBasic[] { knock };
		(well.mansionEnterTrigg = Program.Door("mansionDoor", 11.5f, "ch0_over2_house", 1, TriggerChangeScene.doorIds.four)).isActive = false;
		(well.chapter4Locked = Msg<TriggerMessage>("mansionLocked", 11.5f, "INSPECT_MANSION_LOCKED")).isActive = false;

		// Jeremiah's note: on only while the bloody key is held as the scene starts.
		TriggerNote jeremiahNote = M("jeremiahNote", 13).AddComponent<TriggerNote>();
		jeremiahNote.noteID = 8; jeremiahNote.isActive = false;
		jeremiahNote.gameObject.AddComponent<ch0_over2_jeremiah_note>().triggerNote = jeremiahNote;
	}

	// The items the well and the note need, in the house left of its door.
	public static void BuildHouse() {
		Program.Item("bucket", -1, ItemPickup.itemType.BUCKET, 230);
		Program.Item("flyingHawk", -2.5f, ItemPickup.itemType.FLYINGHAWK, 231);
		Program.Item("bloodyKey", -4, ItemPickup.itemType.KEYBLOODY, 232);
	}

	// What of the well shows: its bucket, once tied on.
	internal static string State() {
		return GameObject.Find("wellBucket") ? " | well: bucket on" : "";
	}
}
