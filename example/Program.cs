/*
 * The host's part: builds the scenes that the game's scenes would hold, with the game's own classes
 * and their fields set as a scene sets them, starts at the boot scene and runs frames while it reads
 * key names typed on stdin (one a line) and feeds them to the stand-in Input. Its own scene lines go
 * through the logger, which the symbol below lets this file call.
 */
#define VALLARIX_LOGGER_ACTIVE
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program {
	static ScreenMessages messages;
	// The scene's dialog box prefab, for the rooms' dialogs.
	internal static GameObject DialogPrefab;
	// The scene's own music manager (the one kept from the scene before may still play).
	internal static MusicManager Music;

	public static void Main() {
		Install();
		Console.WriteLine("Keys: right left up down run O U Y A ghost inventory ... (a key is held 0.5 s, 'KEY N' holds it N s, 'run+right' holds both; 'wait N' waits N s; 'quit' ends)");
		Host.LoadScene("Preload");
		Host.Run(4);
		Console.WriteLine(State());
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			float seconds = words.Length > 1 ? float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) : 0.5f;
			Console.WriteLine("> " + line.Trim());
			string[] keys = words[0] == "wait" ? new string[0] : words[0].Split('+');
			foreach (string k in keys) Input.SetKey(k, true);
			Host.Run(seconds);
			foreach (string k in keys) Input.SetKey(k, false);
			Host.Run(0.1f);
			Console.WriteLine(State());
		}
	}

	// The scene list and the builder that Application.LoadLevel calls.
	// The rooms reached from the house, each with its door there at x = 4, 5.5, 7, 8.5.
	public static readonly string[] Rooms = { "room_systems", "room_puzzles", "room_ghost", "room_story" };

	public static void Install() {
		Host.SceneNames = new List<string> { "Preload", "MadeWithUnity", "MainMenu", "Intro", "ch0_over2", "ch0_over2_house" };
		Host.SceneNames.AddRange(Rooms);
		Host.SceneNames.AddRange(new[] { "ch1_end", "EmptyScene", "Finish_game" });
		Host.SceneBuilder = BuildScene;
		Host.ExecutionOrder[typeof(HandlePlayerInput)] = -200;
		Host.ExecutionOrder[typeof(NewEntryBox)] = -100;
		VallarixLogger.StartConsoleLogging(LogLevels.Information);
	}

	// The visible state: scene, player, prompt and messages, dialog, inventory, saved notes.
	public static string State() {
		string s = "[" + Application.loadedLevelName + "]";
		if (Player.activeFormObject) s += " player x=" + Player.activeFormObject.transform.position.x.ToString("0.00") + " form=" + Player.activeForm
			+ " | steps " + (Player.floorAudio1Src.clip ? Player.floorAudio1Src.clip.name : "-") + "/" + (Player.floorAudio2Src.clip ? Player.floorAudio2Src.clip.name : "-");
		if (messages) {
			foreach (KeyPressInfo k in messages.keyOptionsEditor)
				if (k && k.renderer.enabled) s += " | prompt " + k.keyVal + ": " + k.GetComponent<tk2dTextMesh>().text;
			foreach (tk2dTextMesh t in messages.GetComponentsInChildren<tk2dTextMesh>())
				if (t.name.StartsWith("infoMsgPrefab")) s += " | message: " + t.text;
		}
		foreach (TextLocalizer l in UnityEngine.Object.FindObjectsOfType(typeof(TextLocalizer))) { tk2dTextMesh m = l.GetComponent<tk2dTextMesh>(); s += " | font: " + m.font.name + " " + m.scale.x.ToString("0.0"); break; }
		foreach (DialogBox d in UnityEngine.Object.FindObjectsOfType(typeof(DialogBox))) s += " | dialog: " + d.dialogText.text;
		foreach (itemUsedPrefab p in UnityEngine.Object.FindObjectsOfType(typeof(itemUsedPrefab))) s += " | popup: " + p.itemName.text;
		foreach (toolshed_jeremiah_positioning f in UnityEngine.Object.FindObjectsOfType(typeof(toolshed_jeremiah_positioning))) if (f.transform.position.y > 0) s += " | risen: " + f.name;
		if (Application.loadedLevelName == "ch0_over2") s += FirstScene.State();
		if (Application.loadedLevelName == "room_ghost") s += GhostRoom.State();
		if (Application.loadedLevelName == "room_systems") s += SystemsRoom.State();
		if (Application.loadedLevelName == "room_story") s += StoryRoom.State();
		if (Application.loadedLevelName == "room_puzzles" && Player.activeFormObject) s += PuzzleRoom.State();
		if (Application.loadedLevelName == "room_puzzles") s += SystemsRoom.Stems();
		foreach (FancyAudioSource f in UnityEngine.Object.FindObjectsOfType(typeof(FancyAudioSource))) if (f.audioSource.isPlaying) s += " | music: " + f.audioSource.clip.name + " " + f.audioSource.volume.ToString("0.00");
		if (Inventory.slotsAll != null) s += " | inventory: " + string.Join(",", Inventory.slotsAll.ConvertAll(i => i.slotID)) + (Inventory.isVisible ? " (open)" : "");
		return s + " | notes: " + PlayerPrefs.GetString("Player" + SavedSettings.PlayerId + "_Notes", "");
	}

	// How dark the camera has made the screen, when it is.
	internal static string Darkness() {
		return MyCamera.Current && MyCamera.Current.darkness > 0 ? " | darkness " + MyCamera.Current.darkness.ToString("0.00") : "";
	}

	internal static GameObject Make(string name, float x, float y, GameObject parent = null) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		if (parent) go.transform.parent = parent.transform;
		return go;
	}

	internal static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	internal static tk2dTextMesh Text(string name, GameObject parent) { return Add<tk2dTextMesh>(Make(name, 0, 0, parent)); }

	// A block of clips for each floor type, in the order of TriggerFloorSound.groundType.
	static AudioClip[] Clips(string name, int count) {
		List<AudioClip> clips = new List<AudioClip>();
		foreach (string floor in Enum.GetNames(typeof(TriggerFloorSound.groundType)))
			for (int i = 0; i < count; i++) clips.Add(new AudioClip(floor + "_" + name + i, 0.3f));
		return clips.ToArray();
	}

	internal static AudioSource Audio(GameObject parent, string name) { return Add<AudioSource>(Make(name, 0, 0, parent)); }

	// An animator whose library holds the looping clips the scripts play by name.
	internal static tk2dSpriteAnimator Animator(GameObject go, string prefix, params string[] loops) {
		tk2dSpriteAnimator a = Add<tk2dSpriteAnimator>(go);
		a.Library = new tk2dSpriteAnimation();
		List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();
		foreach (string l in loops) clips.Add(new tk2dSpriteAnimationClip { name = prefix + l, fps = 8, frames = new[] { prefix + l + "_0", prefix + l + "_1" } });
		a.Library.clips = clips.ToArray();
		a.playAutomatically = true;
		return a;
	}

	static void BuildScene(string name) {
		VallarixLogger.Log(LogLevels.Information, "=== scene " + name);
		if (name == "Preload") {
			Preload p = Add<Preload>(Make("Preload", 0, 0));
			Add<GameLocalizer>(p.gameObject);
			p.setFullScreen = true; p.waitTime = 0.5f; p.loadScene = "MadeWithUnity";
		} else if (name == "MadeWithUnity") {
			GameObject root = Make("MadeWithUnity", 0, 0);
			MadeWithUnity m = Add<MadeWithUnity>(root);
			m.UnityLogo = Make("UnityLogo", 0, 0, root); m.UnityNvidia = Make("UnityNvidia", 0, 0, root);
			Preload p = Add<Preload>(root); p.waitTime = 0.5f; p.loadScene = "MainMenu";
		} else if (name == "MainMenu") {
			GameObject root = Make("MainMenu", 0, 0);
			Game g = Add<Game>(root); g.musicSource = Add<AudioSource>(Make("MenuMusic", 0, 0));
			// The menu's music, played by Game; the new-game button's UI event fades it out across the load.
			g.musicSource.clip = new AudioClip("menu_music", 60); g.musicSource.loop = true; g.musicSource.playOnAwake = false;
			FancyAudioSource fade = Add<FancyAudioSource>(g.musicSource.gameObject); fade.audioSource = g.musicSource;
			Add<NewGameButton>(root).music = fade;
			Add<open_main_menu>(root);
			Add<HandlePlayerInput>(root);
			Add<LevelLoader>(root).newGameScene = "Intro";
		} else if (name == "Intro") {
			GameObject root = Make("Intro", 0, 0);
			play_video v = Add<play_video>(root);
			v.nextScene = "ch0_over2"; v.movieFileName = "intro"; v.movie = new MovieTexture("intro", 1f);
			v.plane = Make("plane", 0, 0, root); Add<MeshRenderer>(v.plane);
		} else if (name == "EmptyScene") {
			Preload p = Add<Preload>(Make("EmptyScene", 0, 0)); p.waitTime = 0.5f; p.loadScene = "MainMenu";
		} else if (name == "Finish_game") {
			Make("Finish_game", 0, 0);
		} else if (name == "TransitionScene") {
			Add<WW_TransitionScene>(Make("Transition", 0, 0));
		} else {
			BuildPlayable(name);
		}
	}

	// Each trigger's list of triggers to disable is empty, as a scene leaves it.
	static void EmptyLists() {
		foreach (TriggerBasic t in UnityEngine.Object.FindObjectsOfType(typeof(TriggerBasic)))
			if (t.disableTriggersWhenActivated == null) t.disableTriggersWhenActivated = new TriggerBasic[0];
	}

	static void BuildPlayable(string name) {
		bool first = name == "ch0_over2";
		GameObject cam = Make("Main Camera", 0, 0);
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		HandlePlayerInput input = Add<HandlePlayerInput>(Make("HandlePlayerInput", 0, 0));
		input.VirtualController = Make("VirtualController", 0, 0);
		VirtualController vc = Add<VirtualController>(input.VirtualController);
		vc.MovementJoystick = Add<VirtualJoystick>(Make("joystick", 0, 0, input.VirtualController));
		vc.ChangeFormButton = Add<VirtualButton>(Make("formButton", 0, 0, input.VirtualController));
		vc.InspectButton = Add<VirtualButton>(Make("inspectButton", 0, 0, input.VirtualController));
		vc.InventoryButton = Add<VirtualButton>(Make("inventoryButton", 0, 0, input.VirtualController));
		MyCamera myCam = Add<MyCamera>(cam);
		myCam.blurComponent = Add<RadialBlur>(cam);
		myCam.doubleVisComponent = Add<DoubleVision>(cam);
		myCam.bloomComponent = Add<Bloom>(cam);
		Add<WW_ManageTriggersEvents>(Make("Triggers", 0, 0));
		Add<SaveLoadObjectState>(Make("SaveLoadObjectState", 0, 0));

		GameObject ui = Make("ScreenMessages", 0, 0);
		messages = Add<ScreenMessages>(ui);
		messages.infoOText = Text("infoO", ui); messages.infoUText = Text("infoU", ui); messages.infoYText = Text("infoY", ui);
		messages.infoMsgObjectPositionEditor = Make("infoMsg", 0, 0, ui); Add<tk2dTextMesh>(messages.infoMsgObjectPositionEditor);
		List<KeyPressInfo> keys = new List<KeyPressInfo>();
		foreach (string k in new[] { "O", "U", "Y" }) {
			GameObject kg = Make("key" + k, 0, 0, ui); Add<MeshRenderer>(kg); Add<tk2dTextMesh>(kg);
			KeyPressInfo kp = Add<KeyPressInfo>(kg); kp.keyVal = k; keys.Add(kp);
		}
		messages.keyOptionsEditor = keys.ToArray();
		GameObject msgPrefab = new GameObject("infoMsgPrefab"); Add<tk2dTextMesh>(msgPrefab); Add<MeshRenderer>(msgPrefab);
		// Each message's text takes its font and scale from the saved language as it appears.
		TextLocalizer localizer = Add<TextLocalizer>(msgPrefab);
		localizer.NormalFont = new tk2dFontData { name = "NormalFont" }; localizer.ChineseFont = new tk2dFontData { name = "ChineseFont" };
		messages.infoMsgPrefabEditor = Host.MakePrefab(msgPrefab);
		messages.screenMessagesPrefabEditor = ui;

		GameObject inv = Make("Inventory", 0, 0, cam);
		Inventory inventory = Add<Inventory>(inv); Add<AudioSource>(inv);
		inventory.itemNameEditor = Text("itemName", inv); inventory.itemDescriptionEditor = Text("itemDescription", inv);
		inventory.slotsGraphicsEditor = new List<GameObject>();
		for (int i = 0; i < 5; i++) { GameObject sl = Make("slot" + i, i, 0, inv); Add<tk2dSprite>(sl); Add<MeshRenderer>(sl); inventory.slotsGraphicsEditor.Add(sl); }
		inventory.largeImageGameObjectEditor = Make("largeImage", 0, 0, inv);
		inventory.largeItemRepresentationEditor = Add<tk2dSprite>(inventory.largeImageGameObjectEditor);
		GameObject used = new GameObject("itemUsedPrefab"); itemUsedPrefab usedPopup = Add<itemUsedPrefab>(used);
		usedPopup.itemSprite = Add<tk2dSprite>(used); usedPopup.itemName = Text("itemName", used);
		inventory.itemUsedPrefabEditor = Host.MakePrefab(used);
		Add<Game_State_save>(inv).SAVE_ID = 1;
		TriggerMessage close = Add<TriggerMessage>(Make("closeInventoryMsg", 0, 0, inv));
		close.activatesWith = TriggerMessage.buttonActivatesTrigger.Y; close.buttonMessage = "INVENTORY_CLOSE"; close.triggerCollider = TriggerBasic.triggerReactsWith.none;
		inventory.closeInventoryMsgEditor = close;

		GameObject music = Make("MusicManager", 0, 0);
		MusicManager mm = Music = Add<MusicManager>(music);
		mm.stemAudioSources = new[] { Audio(music, "stem0"), Audio(music, "stem1") };
		mm.stems = new[] { new Stem(), new Stem() };
		mm.respawnArrangement = new[] { true, false };
		Add<LevelLoader>(Make("LevelLoader", 0, 0));

		GameObject dialogPrefab = new GameObject("DialogBox");
		DialogBox box = Add<DialogBox>(dialogPrefab);
		box.dialogName = Text("name", dialogPrefab); box.dialogText = Text("text", dialogPrefab); box.dialogText_More = Text("more", dialogPrefab);
		box.dialogThumb = Add<tk2dSprite>(Make("thumb", 0, 0, dialogPrefab));
		box.dialogAudioPopup = Audio(dialogPrefab, "popup"); box.dialogAudioNext = Audio(dialogPrefab, "next");
		box.dialogAudioNext.clip = new AudioClip("next", 0.2f);
		DialogPrefab = Host.MakePrefab(dialogPrefab);

		// Triggers along the floor: walking right meets them one after another.
		if (first) {
			TriggerChangeScene spawn = Door("door_in", -1, "ch0_over2_house", 1, TriggerChangeScene.doorIds.one);
			spawn.canOnlySpawn = true;
			ItemPickup candle = Item("candle", 1.5f, ItemPickup.itemType.CANDLE, 10);
			ItemPickup key = Item("key", 100, ItemPickup.itemType.KEYBRASS, 11);
			TriggerDialog dialog = Talker("jeremiah", 3, "TOOLSHED_JEREMIAH", 12);
			GameObject jer = dialog.gameObject;
			dialog.saveShowOnlyOnce = true;
			dialog.characterSprite = Animator(Make("jeremiahSprite", 3, -1, jer), "Jeremiah_", "Idle");
			toolshed_jeremiah_dialog finish = Add<toolshed_jeremiah_dialog>(jer);
			finish.keyLink = key; dialog.FinishDiag = finish;
			GameObject sign = Make("sign", 4.5f, -1); sign.transform.localScale = new Vector3(0.6f, 0.6f, 1);
			Sign(sign);
			GameObject clockGo = Make("clock", 6, -1); clockGo.transform.localScale = new Vector3(0.6f, 0.6f, 1);
			TriggerClock clock = Add<TriggerClock>(clockGo);
			clock.clockParts = new[] { Make("back", 6, 0, clockGo), Make("minute", 6, 0, clockGo), Make("hour", 6, 0, clockGo), Make("frame", 6, 0, clockGo) };
			foreach (GameObject part in clock.clockParts) { Add<tk2dSprite>(part); Add<MeshRenderer>(part); }
			Add<AudioSource>(clockGo); clock.hrsGoal = 3; clock.minsGoal = 0; clock.correctTimeAudio = Audio(clockGo, "correct");
			// At the right time a ghost rises beside the clock, at a wrong one a cuckoo; both wait below the floor.
			toolshed_jeremiah_positioning clockGhost = Add<toolshed_jeremiah_positioning>(Make("clockGhost", 6.5f, -1));
			toolshed_jeremiah_positioning cuckoo = Add<toolshed_jeremiah_positioning>(Make("clockCuckoo", 5.5f, -1));
			clockGhost.ghost = clockGhost.gameObject; cuckoo.ghost = cuckoo.gameObject;
			clock.clockActionCorrect = clockGhost; clock.clockActionIncorrect = cuckoo;
			// The yard's stone path gives way to grass before the house.
			GameObject floor = Make("floorSound", 6.75f, -1); floor.transform.localScale = new Vector3(0.6f, 0.6f, 1);
			Add<TriggerFloorSound>(floor).groundRight = TriggerFloorSound.groundType.Grass;
			TriggerChangeScene door = Door("door_house", 7.5f, "ch0_over2_house", 1, TriggerChangeScene.doorIds.two);
			door.myFloorType = TriggerFloorSound.groundType.Grass;
			FirstScene.Build();
		} else if (name == "ch0_over2_house") {
			Door("door_back", 0, "ch0_over2", 2, TriggerChangeScene.doorIds.one);
			GameObject sign = Make("houseSign", 2, -1); sign.transform.localScale = new Vector3(0.6f, 0.6f, 1);
			Sign(sign);
			// Doors to the rooms that hold the rest of the game's objects.
			for (int i = 0; i < Rooms.Length; i++) Door("door_" + Rooms[i], 4 + 1.5f * i, Rooms[i], 1, (TriggerChangeScene.doorIds)(3 + i));
			// The maid greets once: her dialog is gone when read, also after leaving and coming back.
			TriggerDialog maid = Talker("maid", 1, "HOUSE_MAID", 13);
			maid.showOnlyOnce = maid.saveShowOnlyOnce = true;
			// The housekeeper needs the brass key: without it she asks for it, with it she takes it and gives the crescent key.
			TriggerDialog keeper = Talker("housekeeper", 3, "HOUSEKEEPER", 14);
			keeper.needItemToActivate = true; keeper.itemUsedToActivate = ItemPickup.itemType.KEYBRASS.ToString();
			keeper.FinishDiag = keeper.FinishDiagItemNo = Add<TriggerDialogFinished>(keeper.gameObject);
			toolshed_jeremiah_dialog trade = Add<toolshed_jeremiah_dialog>(keeper.gameObject);
			trade.keyLink = Item("crescentKey", 100, ItemPickup.itemType.KEYCRESCENT, 15); keeper.FinishDiagItemYes = trade;
			// Stairs at 10 up to the door at their top, which leads into the ghost room.
			GameObject steps = Make("stairs", 10, -1); steps.transform.localScale = new Vector3(0.6f, 0.6f, 1);
			ladder_stairs_exitscene stairs = Add<ladder_stairs_exitscene>(steps);
			stairs.myButtonMsg = "Go up the stairs ^2O^0";
			stairs.chSceneLink = Door("door_upstairs", 10, "room_ghost", 1, TriggerChangeScene.doorIds.seven);
			stairs.chSceneLink.transform.position = new Vector3(10, 1, 0);
			FirstScene.BuildHouse();
		} else if (name == "ch1_end") {
			StoryRoom.BuildEnd();
		} else {
			Door("door_back", 0, "ch0_over2_house", 3 + Array.IndexOf(Rooms, name), TriggerChangeScene.doorIds.one);
			if (name == "room_systems") SystemsRoom.Build();
			else if (name == "room_puzzles") PuzzleRoom.Build();
			else if (name == "room_ghost") GhostRoom.Build();
			else if (name == "room_story") StoryRoom.Build();
		}
		// The player comes last: its Awake spawns it at the door of the scene it left.
		// The player: body with box collider, rigidbody and animator; the ghost form is a prefab.
		GameObject body = Make("Elena", 0, -1);
		body.tag = "HumanForm";
		Add<BoxCollider>(body); Rigidbody rb = Add<Rigidbody>(body); rb.isKinematic = false;
		Add<MeshRenderer>(body); Add<AudioSource>(body);
		tk2dSpriteAnimator bodyAni = Animator(body, "Animation_Elena_", "Idle", "Walk", "Run", "Walk_Scared", "Idle_Scared", "Slump_Idle");
		// Player plays a step on frames 8 and 20 of Walk, 2 and 7 of Run, 5 and 13 of Walk_Scared: the clips are that long.
		foreach (var (clip, count, fps) in new[] { ("Walk", 24, 24f), ("Run", 10, 20f), ("Walk_Scared", 16, 16f) }) {
			tk2dSpriteAnimationClip c = bodyAni.Library.GetClipByName("Animation_Elena_" + clip);
			c.frames = new string[count]; c.fps = fps;
		}
		Player player = Add<Player>(body);
		player.soundGhostFormOneOff = Audio(body, "ghostOneOff"); player.soundGhostFormRetract = Audio(body, "ghostRetract");
		player.floorAudio1SrcEditor = Audio(body, "floor1"); player.floorAudio2SrcEditor = Audio(body, "floor2");
		// Each floor type: 8 walk clips (4 upright, 4 crouched), 4 run clips and 4 whimpers.
		player.floorSoundsEditor = Clips("step", 8); player.floorSoundsRunEditor = Clips("run", 4);
		player.whimperAudioSrcEditor = Audio(body, "whimper"); player.whimperSoundsEditor = Clips("whimper", 4);
		player.emoteAudioSource = Audio(body, "emote");
		player.runningNotAllowedSoundInside = Audio(body, "noRunIn"); player.runningNotAllowedSoundOutside = Audio(body, "noRunOut");
		// The amulet glows through its clips on a material of its own; its sprite keeps to the body.
		player.elenaAmuletEditor = Make("amulet", 0, 0, body);
		Animator(player.elenaAmuletEditor, "Animation_AmuletGlow_", "off", "blue", "red").Play("Animation_AmuletGlow_off");
		Add<MeshRenderer>(player.elenaAmuletEditor).sharedMaterial = new Material();
		AmuletPosition amuletSprite = Add<AmuletPosition>(Make("amuletSprite", 0, -1)); Add<MeshRenderer>(amuletSprite.gameObject);
		amuletSprite.amuletPositionObj = player.elenaAmuletEditor; amuletSprite.amuletTransform = body.transform;
		player.WhispFlahAniEditor = Make("whispFlash", 0, 0, body); Animator(player.WhispFlahAniEditor, "Whisp_");
		GameObject ghost = new GameObject("AstralElena");
		ghost.tag = "GhostForm";
		Add<BoxCollider>(ghost); Add<CapsuleCollider>(ghost); Add<Rigidbody>(ghost); Add<AudioSource>(ghost);
		Animator(ghost, "Animation_AstralElena_", "Idle", "Walk");
		GameObject glow = Make("glow", 0, 0, ghost); Add<Light>(glow); glow.SetActive(false);
		Add<Light2D>(Make("halo", 0, 0, ghost));
		player.ghostFormPrefab = Host.MakePrefab(ghost);
		GameObject back = new GameObject("GhostBackToBody"); Animator(back, "Back_"); Add<AniElenaAstralBackToBodyAni>(back);
		player.GhostBackToBodyAni = Host.MakePrefab(back);

		EmptyLists();
	}

	internal static void Sign(GameObject go) {
		TriggerMessage sign = Add<TriggerMessage>(go);
		sign.triggerMessage = "INSPECT_SIGN"; sign.buttonMessage = "TRIGGER_INSPECT";
	}

	static TriggerDialog Talker(string name, float x, string id, int saveId) {
		GameObject go = Make(name, x, -1);
		go.transform.localScale = new Vector3(0.6f, 0.6f, 1);
		return Dialog(go, id, saveId);
	}

	// A dialog trigger on the object, with its saved state, shown in the scene's dialog box.
	internal static TriggerDialog Dialog(GameObject go, string id, int saveId) {
		TriggerDialog d = Add<TriggerDialog>(go);
		Add<TriggerDialog_save>(go).SAVE_ID = saveId;
		d.dialogID = id; d.dialogBoxPrefab = DialogPrefab;
		return d;
	}

	internal static TriggerChangeScene Door(string name, float x, string scene, int toDoor, TriggerChangeScene.doorIds id) {
		GameObject go = Make(name, x, -1);
		go.transform.localScale = new Vector3(0.6f, 0.6f, 1);
		TriggerChangeScene door = Add<TriggerChangeScene>(go);
		door.goToScene = scene; door.gotoDoorId = toDoor; door.myDoorId = id; door.allowRun = true;
		door.audioSourceLink = Add<AudioSource>(go);
		door.changeSceneMessage = "TRIGGER_CHANGE_SCENE_ENTER";
		return door;
	}

	internal static ItemPickup Item(string name, float x, ItemPickup.itemType type, int saveId) {
		GameObject holder = Make(name, x, -1);
		Add<Rigidbody>(holder); Add<tk2dSprite>(holder);
		GameObject trig = Make(name + "_trigger", x, -1, holder);
		trig.transform.localScale = new Vector3(0.6f, 0.6f, 1);
		ItemPickup item = Add<ItemPickup>(trig);
		item.selectedInvItem = type;
		item.audioSourceLink = Add<AudioSource>(trig); item.references = new GameObject[0];
		item.linkToAnimation = Make(name + "_sprite", x, -1, holder); item.animationLink = Add<Animation>(holder);
		Add<ItemPickup_save>(trig).SAVE_ID = saveId;
		return item;
	}
}
