// The story scripts and the achievements, in the example's story room and the chapter's end.
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class StoryTests {
	// Plays into the first scene, then takes a door's way to the named scene.
	static void Enter(string scene) {
		World.Play();
		Application.LoadLevel(scene);
		World.Wait(3);
	}

	static void ReadDialog() {
		World.Press("O");
		for (int i = 0; i < 3; i++) { World.Wait(1); World.Press("O"); }
		World.Wait(1);
	}

	[Fact]
	public void WellKeepersDialogLetsTheWellMoveAndUnlocksItsAchievement() {
		Enter("room_story");
		ch1_well_move well = Object.FindObjectOfType<ch1_well_move>();
		Assert.False(well.canMove);
		World.Press("right", 3.75f);
		ReadDialog();
		Assert.True(well.canMove);
		Assert.Equal(new[] { "ACH_MOVEABLE_WELL" }, SteamManager.Unlocked);
	}

	[Fact]
	public void AfterDigDialogShowsAndUnlocksTheChapterOnlyOnceTheDigIsSaved() {
		Enter("room_story");
		ch1_gh1_afterdigDialog_save after = Object.FindObjectOfType<ch1_gh1_afterdigDialog_save>();
		Assert.False(after.GetComponent<TriggerDialog>().isActive);
		Assert.True(after.enterBasement.isActive);
		Assert.Empty(SteamManager.Unlocked);
		PlayerPrefs.SetString("Player" + SavedSettings.PlayerId + "_Save_156", "y|y");
		Application.LoadLevel("room_story");
		World.Wait(3);
		after = Object.FindObjectOfType<ch1_gh1_afterdigDialog_save>();
		Assert.True(after.GetComponent<TriggerDialog>().isActive);
		Assert.False(after.enterBasement.isActive);
		Assert.True(after.shopwFalseEnterBasementMsg.isActive);
		Assert.Equal(new[] { "ACH_FINISHCHAPTER1" }, SteamManager.Unlocked);
	}

	[Fact]
	public void ChapterEndStartsItsDialogAndLeadsBackToTheMenu() {
		Enter("ch1_end");
		Assert.Contains("dialog: This is where the story pauses for now.", Program.State());
		ReadDialog();
		World.Wait(4);
		Assert.Contains("=== scene EmptyScene", World.Log.ToString());
		Assert.Contains("=== scene MainMenu", World.Log.ToString());
	}

	[Fact]
	public void TelescopePickedUpByTheStoryHandsTheInputBack() {
		Enter("room_story");
		Player.disableInputAndCollision(true);
		GameObject.Find("telescope_trigger").GetComponent<ItemPickup>().humanUsesItem();
		World.Wait(0.5f);
		Assert.False(Player.inputDisabled);
		Assert.Contains("inventory: TELESCOPE", Program.State());
	}

	[Fact]
	public void DemoActionStopsTheDoorAndLeavesForTheFinishOnlyInTheDemo() {
		Enter("room_story");
		TriggerChangeScene door = GameObject.Find("door_end").GetComponent<TriggerChangeScene>();
		demo_or_not_action demo = door.gameObject.AddComponent<demo_or_not_action>();
		demo.doorLink = door;
		demo.perform();
		World.Wait(2);
		Assert.False(door.completeStopForAction);
		demo.setAsOuyaDemo = true;
		demo.perform();
		Assert.True(door.completeStopForAction);
		Assert.True(Player.inputDisabled);
		World.Wait(2);
		Assert.Contains("Loading new scene...Finish_game", World.Log.ToString());
	}

	[Fact]
	public void JeremiahStaysBelowUntilHisDialogItemWasUsedAndTheActionLiftsTheGhost() {
		Enter("room_story");
		GameObject ghost = new GameObject("ghost");
		toolshed_jeremiah_positioning hidden = null, shown = null;
		Host.Build(() => hidden = new GameObject("jeremiah").AddComponent<toolshed_jeremiah_positioning>());
		Assert.Equal(-3.5f, hidden.transform.position.y);
		PlayerPrefs.SetString("Player" + SavedSettings.PlayerId + "_Save_278", TriggerDialog_save.ITEM_USED);
		Host.Build(() => shown = new GameObject("jeremiah2").AddComponent<toolshed_jeremiah_positioning>());
		Assert.Equal(0f, shown.transform.position.y);
		shown.ghost = ghost;
		shown.perform();
		Assert.Equal(0.35813361f, ghost.transform.position.y, 5);
	}

	[Fact]
	public void StairsHandTheirPressToTheSceneChangeAndFreezeThePlayer() {
		Enter("room_story");
		ladder_stairs_exitscene stairs = null;
		Host.Build(() => stairs = new GameObject("stairs").AddComponent<ladder_stairs_exitscene>());
		stairs.chSceneLink = GameObject.Find("door_end").GetComponent<TriggerChangeScene>();
		stairs.activateTrigger();
		Assert.True(Player.inputDisabled);
		Assert.False(stairs.isActive);
		World.Wait(3);
		Assert.Equal("ch1_end", Application.loadedLevelName);
	}
}
