/*
 * The host's part for the room "room_puzzles" (reached through its door in the house): the objects that
 * the switch, closet, crawl, climb, stuck-door, fireplace and digging puzzles need, made with the game's own classes and their fields set as a scene sets them.
 * Along the floor: two levers at 1.5 and 2.5, a music trigger at 3.25 (only while the pulley is off), the pulley switch at 4, three door switches at 5.5-7.5 with
 * their doors at 9 (shut) and 10 (open), a closet at 11.5, a dresser at 13.5, the stuck door at 15.5 with
 * its plate and crate at 17, the fireplace with Alonzo at 19.5, a ladder at 23 down to the dig floor
 * (y = -5.39) with the dig door at 24.5 (off once the dig is saved), and a crawl space from 25.5 to 27.5,
 * a cave-in at 30, the flying hawk's dialog at 32 and the step at 34 that turns form switching off. On
 * the dig floor: the bell at 21.5, Anastasio at 27 and the dark that blocks the way at 29.5. Save ids
 * 300-313; the dig keeps slot 156, which the fireplace and the story room read.
 */
using UnityEngine;

public static class PuzzleRoom {
	static TriggerCloset closet;

	static GameObject M(string name, float x, float y = -1, GameObject parent = null) { return Program.Make(name, x, y, parent); }

	static T Add<T>(string name, float x, float y = -1, GameObject parent = null) where T : Component { return M(name, x, y, parent).AddComponent<T>(); }

	static T Save<T>(GameObject go, int id) where T : SavedData { T s = go.AddComponent<T>(); s.SAVE_ID = id; return s; }

	// A looping sound with a clip; it starts with the scene only if asked.
	static AudioSource Loop(GameObject parent, string name, float length, bool onAwake) {
		AudioSource a = Program.Audio(parent, name);
		a.clip = new AudioClip(name, length); a.loop = true; a.playOnAwake = onAwake;
		return a;
	}

	// A message trigger: shown by its puzzle, or inspected with O when a prompt is given.
	static TriggerMessage Msg(string text, float x, string prompt = null) {
		TriggerMessage m = Add<TriggerMessage>("msg" + x, x);
		m.triggerMessage = text;
		if (prompt == null) m.triggerCollider = TriggerBasic.triggerReactsWith.none; else m.buttonMessage = prompt;
		return m;
	}

	static TriggerDialog Dialog(GameObject go, string id, TriggerDialogFinished finish, int saveId) {
		TriggerDialog d = go.AddComponent<TriggerDialog>();
		Save<TriggerDialog_save>(go, saveId);
		d.dialogID = id; d.dialogBoxPrefab = Program.DialogPrefab; d.FinishDiag = finish;
		return d;
	}

	// A door for the human, its block shown while shut.
	static T Door<T>(string name, float x, float y = -1) where T : TriggerDoor {
		T door = Add<T>(name, x, y);
		door.references = new[] { M(name + "Block", x, y) };
		door.audioSourceLink = door.gameObject.AddComponent<AudioSource>();
		door.triggerCollider = TriggerBasic.triggerReactsWith.human;
		return door;
	}

	public static void Build() {
		// Two levers: pull the second within three seconds of the first.
		Trigger2Switch[] levers = new Trigger2Switch[2];
		for (int i = 0; i < 2; i++) {
			GameObject go = (levers[i] = Add<Trigger2Switch>("lever" + i, 1.5f + i)).gameObject;
			go.AddComponent<tk2dSprite>(); Save<SavedData>(go, 300 + i);
			levers[i].sndPullLever = levers[i].sndSecondTimer = levers[i].sndFail = levers[i].sndVictory = go.AddComponent<AudioSource>();
		}
		foreach (Trigger2Switch l in levers) { l.linkToPrimary = levers[0]; l.linkToSecondary = levers[1]; }
		levers[0].thisIsPrimary = levers[1].thisIsSecondary = true;
		levers[0].msgSuccess = Msg("INSPECT_LEVERS_HOLD", 1.5f);
		levers[0].msgFail = Msg("INSPECT_LEVER_SPRINGS_BACK", 1.5f);

		// The pulley switch: the ghost possesses it and pushes it up.
		TriggerSwitch pulley = Add<TriggerSwitch>("pulleySwitch", 4);
		GameObject p = pulley.gameObject;
		pulley.sprite = p.AddComponent<tk2dSprite>();
		Save<Ch1_scr1_PulleyDoorSwitch_save>(p, 302);
		Ch1_scr1_PulleyDoorSwitch pd = p.AddComponent<Ch1_scr1_PulleyDoorSwitch>();
		pulley.switchAction = pd; pd.triggLink = pulley;
		pd.soundSwitchOn = pd.soundPulleyDoor = p.AddComponent<AudioSource>();
		pd.leftMechanismAni = Add<tk2dSpriteAnimator>("pulleyLeft", 3.5f, 0, p);
		pd.rightMechanismAni = Add<tk2dSpriteAnimator>("pulleyRight", 4.5f, 0, p);
		pd.earthquakeFX = p.AddComponent<ParticleSystem>();
		pd.successMsgTrigger = Msg("INSPECT_PULLEY_DOOR", 4);
		ApproachMusic(pulley);

		// Three switches for two doors, opened by the switches only: all down opens the right one, 1 and 3 up the left.
		TriggerDoor[] doors = new TriggerDoor[2];
		TriggerMessage[] shut = new TriggerMessage[2];
		for (int i = 0; i < 2; i++) {
			doors[i] = Door<TriggerDoor>("switchDoor" + i, 9 + i);
			doors[i].triggerCollider = TriggerBasic.triggerReactsWith.none;
			shut[i] = Msg("INSPECT_DOOR_STUCK", 9 + i, "TRIGGER_INSPECT");
		}
		doors[1].startAsOpen = true; shut[1].isActive = false;
		TriggerSwitch[] sw = new TriggerSwitch[3];
		for (int i = 0; i < 3; i++) (sw[i] = Add<TriggerSwitch>("doorSwitch" + i, 5.5f + i)).sprite = sw[i].gameObject.AddComponent<tk2dSprite>();
		for (int i = 0; i < 3; i++) {
			Ch1_scr1_DoorSwitchUse use = sw[i].gameObject.AddComponent<Ch1_scr1_DoorSwitchUse>();
			sw[i].switchAction = use; use.isPrimary = i == 0;
			use.linkToSwitch1 = sw[0]; use.linkToSwitch2 = sw[1]; use.linkToSwitch3 = sw[2];
			use.leftDoorTrigg = doors[0]; use.rightDoorTrigg = doors[1];
			use.leftDoorMessage = shut[0]; use.rightDoorMessage = shut[1];
		}

		closet = Add<TriggerCloset>("closet", 11.5f);
		closet.closetSpriteObj = closet.gameObject;
		closet.gameObject.AddComponent<tk2dAnimatedSprite>();

		// The dresser: up climbs onto its top (y = 0), down climbs off.
		GameObject dresser = M("dresser", 13.5f);
		dresser.AddComponent<Rigidbody>();
		GameObject[] parts = { M("side", 13.5f, -1, dresser), M("top", 13.5f, -0.5f, dresser), M("onTop", 13.5f, 0), M("floor", 13.5f) };
		parts[0].AddComponent<BoxCollider>().isTrigger = parts[1].AddComponent<BoxCollider>().isTrigger = true;
		Add<TriggerClimbUp>("climbUp", 13.5f, -1, dresser).references = new[] { parts[0], parts[1], parts[2] };
		Add<TriggerClimbDown>("climbDown", 13.65f, 0, dresser).references = new[] { parts[0], parts[1], parts[3] };

		// The stuck door: shut while the crate sits on its plate; the ghost moves the crate off.
		TriggerFloorSwitch plate = Add<TriggerFloorSwitch>("plate", 17);
		plate.references = new[] { Program.Item("crate", 17, ItemPickup.itemType.NA, 303).transform.parent.gameObject };
		ch1_gh1_stuckdoor_triggerdoor stuck = Door<ch1_gh1_stuckdoor_triggerdoor>("stuckDoor", 15.5f);
		stuck.linkToTriggerFloorSwitch = plate; stuck.doorIsStuckMsg = "INSPECT_DOOR_STUCK";
		Save<ch1_gh1_stuckdoor_triggerdoor_save>(stuck.gameObject, 304);

		// The fireplace, lit and crackling around it; Alonzo's dialog puts the fire out and it slides open.
		GameObject f = M("fireplace", 19.5f);
		f.AddComponent<tk2dClippedSprite>();
		ch1_gh1_fireplace fire = f.AddComponent<ch1_gh1_fireplace>();
		fire.secretDoorAudioSource = fire.fireExtinguish = f.AddComponent<AudioSource>();
		fire.fireLoop = Loop(f, "fireLoop", 2, false);
		fire.linkToFireAnimation = Add<tk2dSpriteAnimator>("fire", 19.5f).gameObject;
		fire.triggerLightLink = Add<TriggerLight>("fireLight", 19.5f);
		(fire.triggerLightLamp = Add<TriggerLight>("lampLight", 19.5f)).isActive = false;
		fire.soundArea = Add<TriggerSoundArea>("crackle", 19.5f);
		fire.soundArea.audioSourceLink = Loop(fire.soundArea.gameObject, "crackle", 2, false);
		foreach (TriggerBasic t in new TriggerBasic[] { fire.triggerLightLink, fire.triggerLightLamp, fire.soundArea }) t.transform.localScale = new Vector3(3, 2, 1);
		fire.pianoTriggMsg = Msg("INSPECT_PIANO", 21.5f, "TRIGGER_INSPECT");
		fire.linkToBasementDoor = Program.Door("basementDoor", 19.5f, "ch0_over2_house", 4, TriggerChangeScene.doorIds.two);
		fire.linkToBasementDoor.isActive = false;
		GameObject alonzo = M("alonzo", 19.5f, -1, M("alonzoRoot", 19.5f));
		ch1_gh1_alonzo_dialog_finish af = alonzo.AddComponent<ch1_gh1_alonzo_dialog_finish>();
		af.firePlaceLink = fire;
		af.alonzoPlaying = M("alonzoPlaying", 20);
		af.alonzoPlaying.AddComponent<AudioSource>();
		Save<ch1_gh1_fireplace_save>(f, 305).alonzoDialogFinished = af;
		Dialog(alonzo, "ALONZO", af, 306);

		// The ladder down to the dig floor.
		GameObject ladder = M("ladder", 23, -3);
		TriggerLadderClimb top = Add<TriggerLadderClimb>("ladderTop", 23, -1, ladder);
		TriggerLadderClimb foot = Add<TriggerLadderClimb>("ladderFoot", 23, -5.39f, ladder);
		top.climbTo = foot.transform; foot.climbTo = top.transform; foot.climbDown = false;

		// The dig door: opening it starts the dialog, then the arms, the red lights and the sinking death.
		TriggerDoor digDoor = Door<TriggerDoor>("digDoor", 24.5f, -5.39f);
		GameObject d = digDoor.gameObject;
		ch1_gh3_startdig dig = d.AddComponent<ch1_gh3_startdig>();
		digDoor.actionAfterOpen = dig;
		Save<ch1_gh3_startdig_save>(d, 156).disableObjs = new[] { d };
		dig.arms = M("arms", 24.5f, -5.39f);
		for (int i = 0; i < 3; i++) M("arm" + i, 24 + 0.5f * i, -5.39f, dig.arms).SetActive(false);
		ch1_gh3_digging_finishdiag1 df = d.AddComponent<ch1_gh3_digging_finishdiag1>();
		df.doorTrig = dig;
		dig.dialog1 = Dialog(M("digVoice", 24.5f, -5.39f), "DIG", df, 308);
		dig.dialog1.triggerCollider = TriggerBasic.triggerReactsWith.none;
		dig.torches = M("torches", 24.5f, -4);
		(dig.torchesRed = M("torchesRed", 24.5f, -4)).SetActive(false);
		dig.normalLight = M("digLight", 24.5f, -4);
		(dig.redLightObj = M("digRedLight", 24.5f, -4)).AddComponent<Light>();
		dig.redLightObj.SetActive(false);
		dig.ladder = ladder; dig.lowerLaddTrigg = top;
		dig.premonitionAudioSource = Loop(d, "premonition", 4, true);
		dig.mainRampAudioSource = Loop(d, "ramp", 60, false);
		dig.pianoAudioSource = dig.handsStartLoopAudioSource = dig.booAudioSource = dig.premonitionStopAudioSource = d.AddComponent<AudioSource>();
		dig.flash1AudioSource = dig.flash2AudioSource = dig.flashFinalAudioSource = dig.backupLoopAudioSource = dig.pianoAudioSource;
		TriggerLight torch = Add<TriggerLight>("torchLight", 25.5f, -5.39f);
		torch.isActive = false;
		dig.triggerLights = new[] { torch.gameObject.AddComponent<Light>() };
		dig.redLightsColor = Color.red;

		TriggerCrawl crawl = Add<TriggerCrawl>("crawlSpace", 26.5f);
		crawl.transform.localScale = new Vector3(2, 2, 1);
		crawl.triggerCollider = TriggerBasic.triggerReactsWith.human;
		crawl.intoCrawlPosition = crawl.outoffCrawlPosition = crawl.gameObject.AddComponent<AudioSource>();

		// Anastasio on the dig floor at 27 asks for the bell (lying at 21.5 on that floor); with it his lantern
		// lights and he follows, the dark at 29.5 (blocker and message) goes off; climbing the ladder puts all back.
		GameObject an = M("anastasio", 27, -5.39f);
		an.AddComponent<tk2dAnimatedSprite>();
		Save<Ch1_scr1_anastasio_save>(an, 309); // first, as the finish handler saves through the first SavedData
		Ch1_scr1_anastasio follow = an.AddComponent<Ch1_scr1_anastasio>();
		// Once the bell is used (saved) the dialog needs no item and ends in FinishDiag: both follow.
		TriggerDialog anDialog = Dialog(an, "ANASTASIO", follow, 310);
		anDialog.needItemToActivate = true; anDialog.itemUsedToActivate = ItemPickup.itemType.BELL.ToString();
		anDialog.FinishDiagItemYes = follow;
		follow.anastasioObject = an; follow.ghostSprite = an.GetComponent<tk2dAnimatedSprite>(); follow.disableDialog = anDialog;
		(follow.lanternLight = M("lantern", 26.53f, -5.39f, an)).AddComponent<Light>();
		follow.blockerObject1 = M("darkBlocker", 29.5f, -5.39f);
		follow.disableMsg1 = Msg("INSPECT_TOO_DARK", 29.5f, "TRIGGER_INSPECT");
		follow.disableMsg1.transform.position = new Vector3(29.5f, -5.39f, 0);
		follow.disableMsg1.triggerCollider = TriggerBasic.triggerReactsWith.human;
		Program.Item("bell", 21.5f, ItemPickup.itemType.BELL, 311).transform.parent.position = new Vector3(21.5f, -5.39f, 0);

		// The cave-in at 30: walking in darkens the screen, then its rocks drop with shake, rumble and dust.
		Ch1_scr1_caveinTrigger cave = Add<Ch1_scr1_caveinTrigger>("caveIn", 30);
		Save<Ch1_scr1_cavein_save>(cave.gameObject, 312);
		cave.caveinGraphics = M("caveRocks", 30, 1, cave.gameObject);
		(cave.audioSourceLink = Program.Audio(cave.gameObject, "rumble")).clip = new AudioClip("rumble", 2);
		cave.audioSourceLink.playOnAwake = false;
		(cave.quakeFX = cave.gameObject.AddComponent<ParticleSystem>()).playOnAwake = false;

		// The flying hawk at 32: its dialog's end asks to leave the body (U); the next step at 34 turns that off.
		GameObject h = M("flyingHawk", 32);
		Ch1_scr1_flyingHawk1 teach = h.AddComponent<Ch1_scr1_flyingHawk1>();
		TriggerMessage leave = Msg("", 32, "INSTRUCTION_LEAVE_BODY");
		leave.activatesWith = TriggerMessage.buttonActivatesTrigger.U; leave.triggerCollider = TriggerBasic.triggerReactsWith.none;
		teach.messageTrigger = leave;
		Dialog(h, "FLYINGHAWK", teach, 313).showOnlyOnce = true;
		Add<Ch1_scr1_flyingHawk1b>("flyingHawkEnd", 34).triggerCollider = TriggerBasic.triggerReactsWith.human;
	}

	// The room's music, two looping stems; the human walking in at 3.25 while the pulley switch is still
	// off swaps the first stem for the second, once (pulling the pulley brings the second stem in itself).
	static void ApproachMusic(TriggerSwitch pulley) {
		SystemsRoom.MansionMusic();
		TriggerMusicChange_ApproachSwitchPuzzle approach = Add<TriggerMusicChange_ApproachSwitchPuzzle>("approachMusic", 3.25f);
		approach.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		approach.triggerLink = pulley; approach.triggerCollider = TriggerBasic.triggerReactsWith.human;
		approach.stemsToChange = new[] { 0, 1 }; approach.changesToMakeToStems = new[] { false, true };
		approach.retriggerBehavior = TriggerMusicChange.MusicTriggerType.OneTimeUse;
	}

	// What of the room shows: the player's height and speed, the open doors, Anastasio, the cave-in, the
	// screen's darkness and shake, and the closet.
	internal static string State() {
		string s = " | y=" + Player.activeFormObject.transform.position.y.ToString("0.00") + " speed=" + Player.speed.ToString("0.00");
		foreach (TriggerDoor door in Object.FindObjectsOfType(typeof(TriggerDoor))) if (door.doorOpened) s += " | open: " + door.name;
		Ch1_scr1_anastasio an = Object.FindObjectOfType<Ch1_scr1_anastasio>();
		if (an) s += " | anastasio x=" + an.anastasioObject.transform.position.x.ToString("0.00") + (an.lanternLight.activeSelf ? " lantern" : "") + (an.blockerObject1.activeSelf ? " | dark blocks" : "");
		Ch1_scr1_caveinTrigger cave = Object.FindObjectOfType<Ch1_scr1_caveinTrigger>();
		if (cave) s += " | cave-in rocks y=" + cave.caveinGraphics.transform.localPosition.y.ToString("0.00") + (cave.quakeFX.isPlaying ? " dust" : "") + (cave.audioSourceLink.isPlaying ? " rumble" : "");
		s += Program.Darkness();
		if (MyCamera.objectToFollow && MyCamera.Current.transform.position.y != MyCamera.objectToFollow.transform.position.y) s += " | camera shakes";
		return s + (closet && closet.isOpen ? " | closet open" : "");
	}
}
