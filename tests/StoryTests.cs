// The story scripts and the achievements: in the example's story room and the chapter's end, and
// with extra objects built from the real classes far right of the player in the first scene.
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class StoryTests {
	// Plays into the first scene, then takes a door's way to the named scene.
	static void ReadDialog() {
		World.Press("O");
		for (int i = 0; i < 3; i++) { World.Wait(1); World.Press("O"); }
		World.Wait(1);
	}

	static GameObject Go(string name, GameObject parent = null) {
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(50, -1, 0);
		if (parent) g.transform.parent = parent.transform;
		return g;
	}

	static T Add<T>(GameObject g) where T : Component {
		T c = g.AddComponent<T>();
		TriggerBasic t = c as TriggerBasic;
		if (t) { t.references = new GameObject[0]; t.disableTriggersWhenActivated = new TriggerBasic[0]; }
		if (c is TriggerChangeScene door) door.changeSceneMessage = "";
		return c;
	}

	static T Add<T>(string name) where T : Component { return Add<T>(Go(name)); }

	// Builds objects (Awake after the build), then runs their Start.
	static T Make<T>(System.Func<T> build) {
		T made = default(T);
		Host.Build(() => made = build());
		World.Wait(0.1f);
		return made;
	}

	// Presses O until the open dialog's box is gone.
	static string Read() {
		World.Wait(1);
		for (int i = 0; i < 5 && Object.FindObjectOfType(typeof(DialogBox)); i++) World.Press("O", 0.9f);
		return Program.State();
	}

	// The keeper's dialog runs while the ghost possesses the well; its pages take O without leaving.
	[Fact]
	public void WellKeepersDialogLetsThePossessedWellMoveAndUnlocksItsAchievement() {
		World.Enter("room_story");
		ch1_well_move well = Object.FindObjectOfType<ch1_well_move>();
		World.Press("ghost");
		Assert.Contains("prompt O: Possess the well", World.Press("right", 3.5f));
		Assert.Contains("dialog: The old well is stuck", World.Press("O") + World.Wait(1));
		Assert.Contains("dialog: A ghost could push it now.", World.Press("O") + World.Wait(1));
		World.Press("O");
		Assert.DoesNotContain("dialog:", World.Wait(1));
		Assert.True(well.isPossessed && well.canMove);
		Assert.Equal(new[] { "ACH_MOVEABLE_WELL" }, SteamManager.Unlocked);
		World.Press("right", 1);
		Assert.InRange(well.cameraFollowObj.transform.position.x, 6.4f, 6.6f);
		World.Press("O");
		Assert.False(well.isPossessed || Player.inputDisabled);
		World.Press("ghost");
		World.Wait(2);
		Assert.Contains("form=HUMANFORM", World.Press("right"));
		Assert.InRange(Player.activeFormObject.transform.position.x, 0.5f, 1.5f);
	}

	[Fact]
	public void AfterDigDialogShowsAndUnlocksTheChapterOnlyOnceTheDigIsSaved() {
		World.Enter("room_story");
		ch1_gh1_afterdigDialog_save after = Object.FindObjectOfType<ch1_gh1_afterdigDialog_save>();
		Assert.False(after.GetComponent<TriggerDialog>().isActive);
		Assert.True(after.enterBasement.isActive);
		Assert.Empty(SteamManager.Unlocked);
		PlayerPrefs.SetString(SavedData.getKey(156), "y|y");
		Application.LoadLevel("room_story");
		World.Wait(3);
		after = Object.FindObjectOfType<ch1_gh1_afterdigDialog_save>();
		Assert.True(after.GetComponent<TriggerDialog>().isActive);
		Assert.False(after.enterBasement.isActive);
		Assert.True(after.shopwFalseEnterBasementMsg.isActive);
		Assert.Equal(new[] { "ACH_FINISHCHAPTER1" }, SteamManager.Unlocked);
		Player.activeFormObject.transform.position = new Vector3(101, -1, 0);
		Assert.Contains("prompt O: Inspect", World.Wait(0.5f));
		Assert.Contains("message: The basement is shut now.", World.Press("O"));
		Assert.False(after.shopwFalseEnterBasementMsg.doorOpened);
		Assert.DoesNotContain("Exception", World.Log.ToString());
	}

	// The note of the systems room is read first; the new game from the menu forgets it.
	[Fact]
	public void ChapterEndStartsItsDialogAndLeadsBackToTheMenuForANewGameWithoutNotes() {
		World.Enter("room_systems");
		World.Press("right", 1.5f);
		Assert.Contains("notes: ,7,", World.Press("O"));
		Application.LoadLevel("ch1_end");
		World.Wait(3);
		Assert.Contains("dialog: This is where the story pauses for now.", Program.State());
		ReadDialog();
		World.Wait(4);
		Assert.Contains("=== scene EmptyScene", World.Log.ToString());
		Assert.Contains("=== scene MainMenu", World.Log.ToString());
		Assert.EndsWith("notes: ", Program.State());
	}

	// The demo build's door at 5.25 stops, freezes the player, darkens and a second later leaves for
	// Finish_game; the full game's door to the chapter's end at 4.5 goes on to it.
	[Fact]
	public void DemoDoorStopsDarkensAndLeavesForTheFinishWhileTheFullGamesDoorGoesOn() {
		World.Enter("room_story");
		World.Press("right", 2.625f);
		Assert.Contains("darkness 0.", World.Press("O"));
		Assert.True(Player.inputDisabled);
		World.Wait(0.3f);
		Assert.Equal("room_story", Application.loadedLevelName);
		World.Wait(1.2f);
		Assert.Equal("Finish_game", Application.loadedLevelName);
		Application.LoadLevel("room_story");
		World.Wait(3);
		World.Press("right", 2.25f);
		World.Press("O");
		World.Wait(1);
		Assert.Equal("ch1_end", Application.loadedLevelName);
	}

	[Fact]
	public void JeremiahStaysBelowUntilHisDialogItemWasUsedAndTheActionLiftsTheGhost() {
		World.Enter("room_story");
		GameObject ghost = new GameObject("ghost");
		toolshed_jeremiah_positioning hidden = null, shown = null;
		Host.Build(() => hidden = new GameObject("jeremiah").AddComponent<toolshed_jeremiah_positioning>());
		Assert.Equal(-3.5f, hidden.transform.position.y);
		PlayerPrefs.SetString(SavedData.getKey(278), TriggerDialog_save.ITEM_USED);
		Host.Build(() => shown = new GameObject("jeremiah2").AddComponent<toolshed_jeremiah_positioning>());
		Assert.Equal(0f, shown.transform.position.y);
		shown.ghost = ghost;
		shown.perform();
		Assert.Equal(0.35813361f, ghost.transform.position.y, 5);
	}

	[Fact]
	public void StairsHandTheirPressToTheSceneChangeAndFreezeThePlayer() {
		World.Enter("ch0_over2_house");
		World.Press("right", 5);
		World.Press("O");
		Assert.True(Player.inputDisabled);
		Assert.False(Object.FindObjectOfType<ladder_stairs_exitscene>().isActive);
		World.Wait(3);
		Assert.Equal("room_ghost", Application.loadedLevelName);
	}

	// O at Elena (2.25) starts her sequence: each dialog's end plays her next clip, whose end opens the
	// next dialog; the last presents the telescope, which only the O after it picks up (walking to it
	// before her sequence picks nothing up).
	[Fact]
	public void ElenasSequencePlaysHerStepsThenGivesTheTelescopeOnOAndOpensItsNote() {
		World.Enter("room_story");
		Assert.DoesNotContain("TELESCOPE", World.Press("right", 1.5f) + World.Press("O"));
		World.Press("left", 1);
		Assert.Contains("dialog: The house is quiet tonight.", World.Press("O"));
		string seen = "";
		for (int i = 0; i < 5; i++) { World.Wait(1); seen += World.Press("O"); }
		Assert.Contains("dialog: Someone left the window open. | elena Elena_Action2", seen);
		Assert.Contains("dialog: Grandfather watched them from here. | elena Elena_Action5", seen);
		Assert.Contains("prompt O: Pick up the telescope", seen);
		Assert.DoesNotContain("TELESCOPE", World.Wait(1));
		Assert.True(Player.inputDisabled);
		Assert.Contains("elena Elena_Action10 | inventory: TELESCOPE | notes", World.Press("O"));
		Assert.False(Player.inputDisabled);
		Assert.EndsWith("notes: ", World.Wait(1.5f));
		Assert.EndsWith("notes: ,14,", World.Wait(1));
	}

	[Fact]
	public void ChapterFourSignIsOffUnlessChapterFourIsSaved() {
		World.Enter("room_story");
		Assert.DoesNotContain("prompt", World.Press("right", 1.875f));
		PlayerPrefs.SetString("Player" + SavedSettings.PlayerId + "_Chapter", "Chapter 4");
		Application.LoadLevel("room_story");
		World.Wait(3);
		Assert.Contains("prompt O: Inspect", World.Press("right", 1.875f));
	}

	// The first scene's well (9.5), mansion (11.5) and Jeremiah's note (13), the items in the house.
	static string At(float x) {
		Player.activeFormObject.transform.position = new Vector3(x, -1, 0);
		return World.Wait(0.5f);
	}

	static void Load(string scene) {
		Application.LoadLevel(scene);
		World.Wait(1);
	}

	[Fact]
	public void MansionMessageFreezesThePlayerAndStartsItsDialog() {
		World.Play();
		At(11.5f);
		string s = World.Press("O");
		Assert.Contains("message: A pale face looks out of the mansion's window.", s);
		Assert.Contains("dialog: Do not knock here again, girl.", s);
		Assert.DoesNotContain("prompt", s);
		Assert.True(Player.inputDisabled);
		Read();
		Assert.False(Player.inputDisabled);
	}

	// The mansion's message lists the knock at its door among the triggers it disables.
	[Fact]
	public void ActivatingATriggerTurnsOffThePromptAndButtonOfOneItLists() {
		World.Play();
		Assert.Contains("prompt U: Knock", At(11.5f));
		World.Press("O");
		string s = Read();
		Assert.Contains("prompt O: Inspect", s);
		Assert.DoesNotContain("prompt U", s);
		Assert.DoesNotContain("No one answers.", World.Press("U"));
	}

	[Fact]
	public void JeremiahNoteOpensOnlyWhenTheBloodyKeyIsHeld() {
		World.Play();
		Assert.DoesNotContain("prompt O: Read", At(13));
		Load("ch0_over2_house");
		At(-4);
		Assert.Contains("KEYBLOODY", World.Press("O"));
		Load("ch0_over2");
		Assert.Contains("prompt O: Read", At(13));
		Assert.Contains("notes: ,8,", World.Press("O"));
	}

	[Fact]
	public void BucketTiedOnTheWellThroughItsDoorStaysOnAndIsSaved() {
		World.Play();
		At(9.5f);
		Assert.Contains("message: The well is deep and its rope hangs empty.", World.Press("O"));
		Load("ch0_over2_house");
		At(-1);
		World.Press("O");
		Load("ch0_over2");
		Assert.Contains("prompt O: Tie the bucket on", At(9.5f));
		Assert.Contains("well: bucket on", World.Press("O"));
		World.Wait(1);
		Assert.Contains("The bucket hangs over the well", World.Press("O"));
		Load("ch0_over2_house");
		Assert.Equal("y", SavedData.getSavedValue(233)[0]);
		Load("ch0_over2");
		Assert.Contains("well: bucket on", Program.State());
	}

	[Fact]
	public void FinishedWellReadsItsNoteAndOpensTheMansionOrInChapter4LocksIt() {
		World.Play();
		PlayerPrefs.SetString(SavedData.getKey(236), "y");
		Load("ch0_over2");
		Assert.Contains("well: bucket on", Program.State());
		Assert.Contains("notes: ,9,", Program.State());
		Assert.Contains("prompt O: Enter", At(11.5f));
		PlayerPrefs.SetString("Player" + SavedSettings.PlayerId + "_Chapter", "Chapter 4");
		Load("ch0_over2");
		At(11.5f);
		Assert.Contains("message: The mansion is locked.", World.Press("O"));
	}

	// The dig of the puzzle room saves slot 156.
	[Fact]
	public void WellLeadsDownOnlyWithTheBucketTheDigAndTheHawk() {
		World.Play();
		PlayerPrefs.SetString(SavedData.getKey(156), "y|y");
		Load("ch0_over2");
		At(9.5f);
		Assert.Contains("message: The well is deep. A bucket would help.", World.Press("O"));
		PlayerPrefs.SetString(SavedData.getKey(233), "y");
		Load("ch0_over2");
		Assert.DoesNotContain("prompt O: Enter", At(9.5f));
		Load("ch0_over2_house");
		At(-2.5f);
		World.Press("O");
		Load("ch0_over2");
		Assert.Contains("prompt O: Enter", At(9.5f));
		World.Press("O");
		World.Wait(3);
		Assert.Equal("room_puzzles", Application.loadedLevelName);
	}

	// The ghost at 6 in room_ghost, met in the first half of its loop: talking stops it and turns it
	// to the player on its left; the dialog's end walks it on facing right and hands input back.
	[Fact]
	public void WalkingGhostStopsForItsDialogAndWalksOnFacingItsWay() {
		World.Enter("room_ghost");
		World.Press("right", 3);
		Assert.Contains("speed 0 faces left", World.Press("O"));
		Read();
		Assert.Contains("speed 1 faces right", Program.State());
		Assert.False(Player.inputDisabled);
	}

	// ch4_over2_gotTelescope is the action here; ItemPickup.actionAfterPickup performs it the same way.
	[Fact]
	public void SkippedVideoRunsItsActionOrWithoutChapterTitleGoesStraightToItsScene() {
		play_video Video() => Make(() => {
			play_video v = Add<play_video>("video");
			v.nextScene = "ch0_over2_house"; v.movie = new MovieTexture("m", 60);
			Add<MeshRenderer>(v.plane = Go("plane"));
			return v;
		});
		World.Play();
		Video().actionAfterPlay = Add<ch4_over2_gotTelescope>("action");
		Player.disableInputAndCollision(true);
		World.Press("U", 0.1f);
		Assert.False(Player.inputDisabled);
		Assert.Equal("ch0_over2", Application.loadedLevelName);
		Player.disableInputAndCollision(true); // a key after the end runs the action no more
		World.Press("U", 0.1f);
		Assert.True(Player.inputDisabled);
		NewGameEventHandler.leaveForKreso_chapter1Text = false;
		try {
			Video();
			World.Press("U", 0.1f);
			Assert.Equal("ch0_over2_house", Application.loadedLevelName);
		} finally { NewGameEventHandler.leaveForKreso_chapter1Text = true; }
	}
}
