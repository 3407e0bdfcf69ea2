/*
 * The host's part for the room "room_story" (reached through its door in the house): the objects that
 * the story scripts and the achievements need, made with the game's own classes and their fields set
 * as a scene sets them. Along the floor: Alonzo's after-dig dialog at 1.5 (shown once the dig of the
 * puzzle room has saved slot 156; it unlocks the chapter achievement, and the basement door at 101 then
 * only tells that it is shut: it needs an item that no one has), a telescope at 3 that walking
 * never meets, whose pickup gives the input back, the door to the chapter's end at 4.5, the well at 6
 * for the ghost, whose keeper's dialog runs when it is first possessed and lets it move (moveable-well
 * achievement). Elena's sequence at 2.25 ends by presenting that telescope; a sign at 3.75 only
 * chapter 4 shows; a demo build's door to the chapter's end at 5.25 leaves for Finish_game. State()
 * adds Elena's clip and the screen's darkness. Save ids 400-403, 420-423.
 */
using System.Collections.Generic;
using UnityEngine;

public static class StoryRoom {
	static ch0_over2_elena_start elena;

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

		// The telescope: only Elena's sequence presents it (walking never meets it); picking it up
		// hands the input back.
		ItemPickup telescope = Program.Item("telescope", 3, ItemPickup.itemType.TELESCOPE, 402);
		telescope.triggerCollider = TriggerBasic.triggerReactsWith.none;
		telescope.actionAfterPickup = telescope.gameObject.AddComponent<ch4_over2_gotTelescope>();

		// Elena's sequence: O starts its first dialog (once); each later one starts when the clip that the
		// end of the one before plays ends (the event the scene's clip holds); the last presents the telescope.
		GameObject e = M("elenaSequence", 2.25f);
		elena = e.AddComponent<ch0_over2_elena_start>();
		elena.elenaAni = e.AddComponent<tk2dSpriteAnimator>();
		elena.actionClips = new string[11];
		foreach (int step in new[] { 2, 5, 8, 10 }) elena.actionClips[step] = "Elena_Action" + step;
		TriggerDialog d1 = Program.Dialog(e, "ELENA_START1", 420);
		d1.showOnlyOnce = d1.saveShowOnlyOnce = true;
		TriggerDialog d2 = Later("ELENA_START2", 421), d3 = Later("ELENA_START3", 422), d4 = Later("ELENA_TELESCOPE", 423);
		Dictionary<string, TriggerDialog> next = new Dictionary<string, TriggerDialog> { { "Elena_Action2", d2 }, { "Elena_Action5", d3 }, { "Elena_Action8", d4 } };
		elena.elenaAni.AnimationCompleted = (a, clip) => { if (next.ContainsKey(clip.name)) next[clip.name].activateTrigger(); };
		ch4_Start_diag1Finish f1 = e.AddComponent<ch4_Start_diag1Finish>(); f1.backToAni = elena; d1.FinishDiag = f1;
		ch4_Start_diag2Finish f2 = d2.gameObject.AddComponent<ch4_Start_diag2Finish>(); f2.backToAni = elena; d2.FinishDiag = f2;
		ch4_Start_diag3Finish f3 = d3.gameObject.AddComponent<ch4_Start_diag3Finish>(); f3.backToAni = elena; d3.FinishDiag = f3;
		ch0_over2_elena_start_end end = d4.gameObject.AddComponent<ch0_over2_elena_start_end>();
		end.backToAni = elena; end.telescopItem = telescope; d4.FinishDiag = end;
		end.triggNote = d4.gameObject.AddComponent<TriggerNote>();
		end.triggNote.noteID = 14; end.triggNote.triggerCollider = TriggerBasic.triggerReactsWith.none;

		// A sign that only chapter 4 shows: off, since no chapter 4 is saved.
		GameObject ch4 = M("ch4_sign", 3.75f);
		ch4.AddComponent<DisableIfNotCH4>();
		Program.Sign(ch4);

		// The end of the chapter, its demo action not set as in the full game's scene; the same door
		// as a demo build's scene has it, its demo action set.
		Demo(Program.Door("door_end", 4.5f, "ch1_end", 1, TriggerChangeScene.doorIds.two), false);
		Demo(Program.Door("door_demo", 5.25f, "ch1_end", 1, TriggerChangeScene.doorIds.three), true);
	}

	// A dialog of Elena's sequence, beside her: only the sequence starts it.
	static TriggerDialog Later(string id, int saveId) {
		TriggerDialog d = Program.Dialog(M("elenaDialog" + saveId, 2.25f), id, saveId);
		d.triggerCollider = TriggerBasic.triggerReactsWith.none;
		return d;
	}

	static void Demo(TriggerChangeScene door, bool demo) {
		demo_or_not_action a = door.gameObject.AddComponent<demo_or_not_action>();
		a.doorLink = door; a.setAsOuyaDemo = demo;
		door.actionOnUse = a;
	}

	// Elena's last clip and how dark the screen is.
	internal static string State() {
		return (elena && elena.elenaAni.CurrentClip != null ? " | elena " + elena.elenaAni.CurrentClip.name : "") + Program.Darkness();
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
