// What the example's scenes hold, driven by typed keys as a player drives them.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts a scene with World.Play, World.Start or World.Enter and plays it through
/// World.Press and World.Wait, checking the text those calls return, Program.State(), the log and
/// the player's x. The routes assume walking at about two units a second: 0.75 s reaches the candle
/// near x = 1.5, 2.25 s the sign near 4.5 and (7.5 − x) / 2 s the house door at 7.5. RunRight,
/// House and Read bundle the routes that several tests share: a timed run, a walk into the house to
/// one of two people, and paging through a dialog.
/// </summary>
public class PlayTests {
	static float PlayerX { get { return Player.activeFormObject.transform.position.x; } }

	[Fact]
	public void BootShowsTheMenuWhoseOLeadsThroughTheIntroToTheFirstScene() {
		// Preload is a boot scene; a second of waiting reaches the main menu.
		World.Start("Preload");
		Assert.Contains("[MainMenu]", World.Wait(1));
		Assert.Contains(":GAME Opening Menu", World.Log.ToString());
		World.Press("A");
		// After A and O the intro and the transition scene play before the first scene, within
		// three seconds.
		World.Press("O");
		Assert.Contains("[ch0_over2]", World.Wait(3));
		Assert.Contains("=== scene Intro", World.Log.ToString());
		Assert.Contains("=== scene TransitionScene", World.Log.ToString());
	}

	[Fact]
	public void WalkingMovesThePlayerBothWays() {
		World.Play();
		World.Press("right", 0.5f);
		float walked = PlayerX;
		Assert.True(walked > 0.5f);
		// A longer walk left brings the player back to the left of where the first walk ended.
		World.Press("left", 1f);
		Assert.True(PlayerX < walked);
	}

	/// <summary>
	/// Returns the distance covered in half a second with run held; the run key is released again
	/// so later presses walk.
	/// </summary>
	static float RunRight() {
		float x = PlayerX;
		Input.SetKey("run", true);
		World.Press("right", 0.5f);
		Input.SetKey("run", false);
		return PlayerX - x;
	}

	[Fact]
	public void RunningNeedsASpawnDoorThatAllowsIt() {
		World.Play();
		// In the first scene the run gives no more than the walk, so this serves as the walking
		// baseline.
		float walkSpeed = RunRight();
		World.Press("right", 3.25f);
		World.Press("O");
		Assert.Contains("[ch0_over2_house]", World.Wait(3));
		// Inside the house, entered by its door, the same run covers more than one and a half
		// times that distance.
		Assert.True(RunRight() > 1.5f * walkSpeed);
	}

	[Fact]
	public void GhostFormMovesAwayAndReturnsToTheBody() {
		World.Play();
		Assert.Contains("form=GHOSTFORM", World.Press("ghost", 1));
		World.Press("right", 1);
		Assert.True(PlayerX > 0.5f);
		// A long ghost press and a wait send the ghost back; the active form is then the body,
		// which never moved from near x = 0.
		World.Press("ghost", 2);
		Assert.Contains("form=HUMANFORM", World.Wait(1));
		Assert.True(Mathf.Abs(PlayerX) < 0.1f);
	}

	[Fact]
	public void PromptShowsInsideATriggerAndHidesOutside() {
		World.Play();
		Assert.Contains("prompt O: Pick up the candle", World.Press("right", 0.75f));
		// Half a second more, to about x = 2.5, leaves the trigger and hides the prompt.
		Assert.DoesNotContain("Pick up the candle", World.Press("right", 0.5f));
	}

	[Fact]
	public void ItemPickedUpGoesToTheInventoryAndPromptHides() {
		World.Play();
		World.Press("right", 0.75f);
		string after = World.Press("O");
		Assert.Contains("inventory: CANDLE", after);
		Assert.DoesNotContain("Pick up the candle", after);
		// After the pickup, leaving the trigger and coming back does not show the prompt again.
		Assert.DoesNotContain("Pick up the candle", World.Press("left", 0.25f) + World.Press("right", 0.25f));
	}

	[Fact]
	public void MessageTriggerShowsItsTextAndTheColouredButton() {
		World.Play();
		World.Press("right", 2.25f);
		// The sign trigger is near x = 4.5; its prompt shows the button O in colour code 2.
		Assert.Contains("prompt O: Inspect ^2O^0", Program.State());
		Assert.Contains("message: An old sign. The words have worn away.", World.Press("O"));
	}

	[Fact]
	public void StepsAlternateOnTheirFloorAndChangePastTheFloorTrigger() {
		World.Play();
		// Two stone step sounds, each one of three, follow one another on the first floor.
		Assert.Matches("steps Stone_step[0-2]/Stone_step[0-2] ", World.Press("right", 1));
		// Past the floor trigger, near x = 9, the step sounds change to grass.
		Assert.Contains("Grass_step", World.Press("right", 3.5f));
	}

	// Walks to the house's door at 7.5 and in, then to x = 1 (the maid) or 3 (the housekeeper).
	static string House(float x) {
		// From the candle at x = 1.5 this is 3 s; then O and three seconds for the scene change,
		// then x / 2 s of walking inside the house.
		World.Press("right", (7.5f - PlayerX) / 2);
		World.Press("O");
		World.Wait(3);
		return World.Press("right", x / 2);
	}

	/// <summary>
	/// Opens the dialog with O and waits a second, then turns the given number of pages; all the
	/// returned text is joined so any page can be searched.
	/// </summary>
	static string Read(int pages) {
		string shown = World.Press("O") + World.Wait(1);
		for (int i = 0; i < pages; i++) shown += World.Press("O") + World.Wait(1);
		return shown;
	}

	[Fact]
	public void ReadOnceDialogIsGoneWhenReadAndAfterLeavingAndComingBack() {
		World.Play();
		Assert.Contains("prompt O: Talk", House(1));
		Assert.Contains("dialog: Welcome to the house", Read(1));
		// Once read the dialog's prompt is gone at once.
		Assert.DoesNotContain("Talk", Program.State());
		// A second to the left reaches the house's way out; both changes of scene get three
		// seconds before the walk back to x = 1.
		World.Press("left", 1);
		World.Press("O");
		World.Wait(3);
		World.Press("O");
		World.Wait(3);
		string back = World.Press("right", 1);
		Assert.InRange(PlayerX, 0.8f, 1.2f);
		Assert.DoesNotContain("Talk", back);
	}

	[Fact]
	public void ItemDialogTellsItsNeedUntilTheItemIsHeldThenTakesItWithAPopupAndItsUsedItemText() {
		World.Play();
		World.Press("right", 0.75f);
		World.Press("O");
		House(3);
		Assert.Contains("dialog: I have lost the brass key", Read(2));
		// The key is added directly, after she has told over two pages what she needs.
		Inventory.addInvItem("KEYBRASS");
		string used = World.Press("O") + World.Wait(1);
		Assert.Contains("dialog: My brass key! Thank you.", used);
		// Giving the key shows a popup and takes it from the inventory, leaving only the candle.
		Assert.Contains("popup: Brass key | inventory: CANDLE |", used);
		// One more page adds the crescent key.
		Assert.Contains("inventory: CANDLE,KEYCRESCENT", Read(1));
	}

	[Fact]
	public void InventoryOpensWithYAndClosesWithY() {
		World.Play();
		World.Press("right", 0.75f);
		World.Press("O");
		Assert.Contains("prompt Y: Close ^2Y^0", World.Press("Y"));
		Assert.Contains("CANDLE (open)", World.Wait(1));
		World.Press("right", 0.5f);
		// While the inventory is open walking is blocked: from x = 1.5 the player stays below 1.6.
		Assert.True(PlayerX < 1.6f);
		World.Press("Y");
		Assert.DoesNotContain("(open)", World.Wait(1));
		World.Press("right", 0.5f);
		// Once closed, the same half second takes the player past x = 2.
		Assert.True(PlayerX > 2f);
	}

	[Fact]
	public void DialogPagesThroughItsTextAndItsFinishHandlerGivesTheKey() {
		World.Play();
		World.Press("right", 1.5f);
		string shown = World.Press("O") + World.Wait(1);
		Assert.Contains("dialog: Hello, miss.", shown);
		Assert.Contains("dialog: I found a key by the well.", World.Press("O"));
		// Three more pages end the dialog; the finish handler then gives the brass key.
		for (int i = 0; i < 3; i++) World.Press("O");
		string end = World.Wait(1);
		Assert.DoesNotContain("dialog:", end);
		Assert.Contains("KEYBRASS", end);
		// Read once: a second reading keeps only the text after [!IMPORTANT!].
		Assert.Contains("dialog: ... Take it, and mind the", World.Press("O"));
	}

	[Fact]
	public void LongDialogPageEndsAtTheLastSpaceThatFits() {
		// This scene opens with a long dialog already on screen.
		World.Enter("ch1_end");
		DialogBox box = Object.FindObjectOfType<DialogBox>();
		string first = box.dialogText.text;
		World.Press("O");
		// Joining the two pages with one space gives the whole text back, so the break fell on a
		// space that was dropped.
		Assert.Equal(box.dialogWholeText, first + " " + box.dialogText.text);
		Assert.True(first.Length <= 135);
		// The next space after the first page lies beyond 135 characters: if the first page were
		// 130 characters long and the next space were at 140, one more word would not have fitted.
		Assert.True(box.dialogWholeText.IndexOf(' ', first.Length + 1) > 135);
	}

	[Fact]
	public void DoorLeadsThroughTheTransitionAndBackToTheDoorLeft() {
		World.Play();
		World.Press("right", 0.75f);
		World.Press("O");
		World.Press("right", 3f);
		World.Press("O");
		Assert.Contains("[ch0_over2_house]", World.Wait(3));
		Assert.Contains("=== scene TransitionScene", World.Log.ToString());
		// The inventory survives the change of scene.
		Assert.Contains("inventory: CANDLE", Program.State());
		World.Press("O");
		string back = World.Wait(3);
		Assert.Contains("[ch0_over2]", back);
		// Leaving the house puts the player back at the outdoor door near x = 7.5.
		Assert.InRange(PlayerX, 7.4f, 7.6f);
		World.Press("left", 3f);
		// Walking back over the candle's spot shows no prompt, since the candle stays picked up.
		Assert.DoesNotContain("Pick up the candle", Program.State());
	}

	[Fact]
	public void NewGameFromTheMenuClearsTheSavedStatesAndTheDoorLeft() {
		World.Play();
		World.Press("right", 0.75f);
		World.Press("O");
		World.Press("right", 3);
		World.Press("O");
		World.Wait(3);
		// O on the main menu starts a new game.
		Application.LoadLevel("MainMenu");
		World.Press("O");
		string again = World.Wait(11);
		// Eleven seconds later the first scene is back with the player at x = 0, an empty
		// inventory and the candle to pick up again.
		Assert.Contains("[ch0_over2] player x=0.00", again);
		Assert.Contains("inventory:  |", again);
		Assert.Contains("Pick up the candle", World.Press("right", 0.75f));
	}
}
