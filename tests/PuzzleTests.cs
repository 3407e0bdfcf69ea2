// The puzzles: the example's clock with typed keys, the other puzzles built from the real
// classes inside the running first scene, right of the example's triggers, and played with keys
// where a player plays them.
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Puzzles are assembled in Host.Build from small helpers (Make places an object, Trig adds a
/// trigger, Snd a ten-second sound, Msg a message only a puzzle shows, Saved a save record, Dialog
/// a one-page dialog) and played with Put, key presses and waits. Most are built right of the
/// example's triggers in the first scene after World.Play; others use the objects already in
/// room_puzzles after World.Enter. Recorder replaces a puzzle's action so the test can count how
/// often it ran. The tests check trigger flags, the state text, the log's events and save loads,
/// and the strings the save components hold.
/// </summary>
public class PuzzleTests {
	// Counts the times a puzzle runs the action it was given.
	public class Recorder : WW_Game_Action {
		/// <summary>
		/// Starts at zero and goes up by one on each perform call.
		/// </summary>
		public int performed;
		public override void perform() { performed++; }
	}

	/// <summary>
	/// The form the player controls now, ghost or body.
	/// </summary>
	static GameObject Body { get { return Player.activeFormObject; } }

	// Moves the player and gives the trigger manager a few frames to see it there. The step right
	// first restarts the idle time, so no long idle animation starts during the test.
	static void Put(float x, float y = -1) {
		World.Press("right", 0.02f);
		// The z is kept so the form stays on its own depth.
		Body.transform.position = new Vector3(x, y, Body.transform.position.z);
		World.Wait(0.1f);
	}

	static GameObject Make(string name, float x, float y = -1, GameObject parent = null) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		// Setting the parent keeps the world position just set.
		if (parent) go.transform.parent = parent.transform;
		return go;
	}

	// A trigger as a scene holds it: its list of triggers to disable is empty.
	static T Trig<T>(GameObject go) where T : TriggerBasic {
		T t = go.AddComponent<T>();
		// Without this list the trigger would have nothing to iterate when it is activated.
		t.disableTriggersWhenActivated = new TriggerBasic[0];
		return t;
	}

	// A sound whose clip plays for ten seconds.
	static AudioSource Snd(GameObject parent) {
		// All the puzzle's sounds use this clip, long enough that isPlaying stays true through
		// each check.
		AudioSource a = Make("snd", 0, 0, parent).AddComponent<AudioSource>();
		a.clip = new AudioClip("sound", 10);
		return a;
	}

	// A message trigger that only the puzzle activates.
	static TriggerMessage Msg(string text) {
		TriggerMessage m = Trig<TriggerMessage>(Make(text, 0, 0));
		m.triggerMessage = text;
		// No collider type reacts to it, so walking through never shows it; only the puzzle sets
		// it active.
		m.triggerCollider = TriggerBasic.triggerReactsWith.none;
		return m;
	}

	static T Saved<T>(GameObject go, int id) where T : SavedData {
		T s = go.AddComponent<T>();
		// Each test uses its own ids (70 to 75 and 80) so the records do not overlap.
		s.SAVE_ID = id;
		return s;
	}

	// A dialog with one page (its text key is missing from the language table) and a finish handler.
	static TriggerDialog Dialog(GameObject go, TriggerDialogFinished finish) {
		// The dialog box prefab is borrowed from the first dialog trigger found, so a scene with a
		// dialog trigger is needed.
		TriggerDialog jeremiah = Object.FindObjectOfType<TriggerDialog>();
		TriggerDialog d = Trig<TriggerDialog>(go);
		// Every dialog made here uses save id 80, so at most one is built in a test.
		Saved<TriggerDialog_save>(go, 80);
		d.dialogID = "PUZZLE";
		d.dialogBoxPrefab = jeremiah.dialogBoxPrefab;
		d.FinishDiag = finish;
		return d;
	}

	// The example's clock at x = 6 (goal 3:00) with recorders for its two actions; the player walks
	// to it and opens it with O.
	static TriggerClock OpenClock() {
		World.Play();
		// The example's clock is the only TriggerClock in the first scene.
		TriggerClock clock = Object.FindObjectOfType<TriggerClock>();
		clock.clockActionCorrect = clock.gameObject.AddComponent<Recorder>();
		clock.clockActionIncorrect = clock.gameObject.AddComponent<Recorder>();
		// A two-second chime lets the test see it still playing right after the clock is set.
		clock.correctTimeAudio.clip = new AudioClip("chime", 2);
		Assert.Contains("prompt O: Set the clock", World.Press("right", 3f));
		Assert.Contains("turn the hands", World.Press("O"));
		// Clock part 2 shows while the clock is open, and input goes to turning the hands.
		Assert.True(clock.clockParts[2].renderer.enabled && Player.inputDisabled);
		return clock;
	}

	[Fact]
	public void ClockSetNearTheGoalTimeChimesAndRunsItsActionAfterADelay() {
		TriggerClock clock = OpenClock();
		World.Press("right", 3.64f); // one minute a frame: 3:02
		World.Press("O");
		// The chime starts at once and the clock closes, but the correct action has not yet run.
		Assert.True(clock.correctTimeAudio.isPlaying);
		Assert.False(clock.clockParts[2].renderer.enabled || Player.inputDisabled);
		Assert.Equal(0, ((Recorder)clock.clockActionCorrect).performed);
		World.Wait(1);
		// Within a second the correct action has run exactly once.
		Assert.Equal(1, ((Recorder)clock.clockActionCorrect).performed);
		Assert.Equal(0, ((Recorder)clock.clockActionIncorrect).performed);
	}

	[Fact]
	public void ClockSetEightMinutesEarlyRunsTheIncorrectActionAtOnce() {
		TriggerClock clock = OpenClock();
		World.Press("right", 3.44f); // 2:52
		World.Press("O");
		// Eight minutes off is too far: no chime, and the incorrect action runs straight away.
		Assert.False(clock.correctTimeAudio.isPlaying || Player.inputDisabled);
		Assert.Equal(1, ((Recorder)clock.clockActionIncorrect).performed);
		World.Wait(1);
		Assert.Equal(0, ((Recorder)clock.clockActionCorrect).performed);
	}

	// A goal of twelve (0 once Start wraps it) is met by the hands at twelve and two minutes before.
	[Fact]
	public void ClockWithTheGoalAtTwelveTakesTwelveAndJustBefore() {
		// Each pass calls OpenClock, which restarts the scene, so both passes begin from the same
		// time.
		foreach (float back in new[] { 0, 0.04f }) {
			TriggerClock clock = OpenClock();
			// The goal is set after the clock has opened.
			clock.hrsGoal = 0;
			World.Press("left", back);
			World.Wait(1);
			World.Press("O");
			World.Wait(1);
			// Both twelve and two minutes before count as the goal time.
			Assert.Equal(1, ((Recorder)clock.clockActionCorrect).performed);
		}
	}

	// Two levers at x = 20 (primary) and 21; only the primary holds the messages.
	static Trigger2Switch[] Levers() {
		Trigger2Switch[] levers = new Trigger2Switch[2];
		Host.Build(() => {
			for (int i = 0; i < 2; i++) {
				GameObject go = Make("lever" + i, 20 + i);
				go.AddComponent<tk2dSprite>();
				Saved<SavedData>(go, 70 + i);
				levers[i] = Trig<Trigger2Switch>(go);
				// All four sounds share one source.
				levers[i].sndPullLever = levers[i].sndSecondTimer = levers[i].sndFail = levers[i].sndVictory = Snd(go);
			}
			// Each lever knows both levers, and the flags mark which is primary and which is
			// secondary.
			foreach (Trigger2Switch l in levers) { l.linkToPrimary = levers[0]; l.linkToSecondary = levers[1]; }
			levers[0].thisIsPrimary = levers[1].thisIsSecondary = true;
			levers[0].msgSuccess = Msg("LEVERS_DONE");
			levers[0].msgFail = Msg("LEVERS_FAILED");
		});
		return levers;
	}

	[Fact]
	public void BothLeversPulledInTimeShowTheSuccessMessageAndStopTheCountdown() {
		World.Play();
		Trigger2Switch[] levers = Levers();
		Put(20);
		// Pulling the primary lever at x = 20 shows the pull prompt.
		Assert.Contains("prompt O: Pull the lever", World.Press("O"));
		World.Press("right", 0.5f);
		// Half a second later the player is at the secondary lever near x = 21; pulling it in time
		// shows the success message.
		Assert.Contains("message: LEVERS_DONE", World.Press("O"));
		Assert.False(levers[0].isActive || levers[1].isActive);
		// The done event is recorded under the secondary lever's save id, 71.
		Assert.Contains("Event 'done' at SAVE_ID 71", World.Log.ToString());
		// Two more seconds pass without the fail message, so the countdown has stopped.
		Assert.DoesNotContain("LEVERS_FAILED", World.Wait(2));
	}

	[Fact]
	public void SecondaryLeverAloneRunsOutAndShowsThePrimarysFailMessage() {
		World.Play();
		Trigger2Switch[] levers = Levers();
		Put(21);
		// Pulling only the secondary starts a countdown that shows nothing for 2.2 s.
		Assert.DoesNotContain("LEVERS_FAILED", World.Press("O") + World.Wait(2.2f));
		// The fail message, which the primary holds, shows within the next half second.
		Assert.Contains("message: LEVERS_FAILED", World.Wait(0.5f));
		Assert.Equal("A_switch_off", levers[1].GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		// The lever is set back to off and can be pulled again.
		Assert.True(levers[1].isActive);
	}

	[Fact]
	public void GhostPossessesThePulleySwitchAndPushingUpRunsTheDoorSequence() {
		World.Play();
		Put(25);
		World.Press("ghost", 1);
		TriggerSwitch sw = null;
		Host.Build(() => {
			// The switch is built where the ghost stands, so the possession prompt shows at once.
			GameObject go = Make("pulleySwitch", Body.transform.position.x, Body.transform.position.y);
			sw = Trig<TriggerSwitch>(go);
			sw.sprite = go.AddComponent<tk2dSprite>();
			Saved<Ch1_scr1_PulleyDoorSwitch_save>(go, 72);
			Ch1_scr1_PulleyDoorSwitch pulley = go.AddComponent<Ch1_scr1_PulleyDoorSwitch>();
			sw.switchAction = pulley;
			pulley.triggLink = sw;
			pulley.soundSwitchOn = pulley.soundPulleyDoor = Snd(go);
			pulley.leftMechanismAni = Make("left", 0, 0, go).AddComponent<tk2dSpriteAnimator>();
			pulley.rightMechanismAni = Make("right", 0, 0, go).AddComponent<tk2dSpriteAnimator>();
			pulley.earthquakeFX = go.AddComponent<ParticleSystem>();
			pulley.successMsgTrigger = Msg("PULLEY_DONE");
		});
		Assert.Contains("prompt O: Possess", World.Wait(0.1f));
		Assert.Contains("message: Move it with the", World.Press("O"));
		World.Press("up");
		// Pushing up turns the switch on, locks input and deactivates the trigger.
		Assert.True(sw.switchState && Player.inputDisabled && !sw.isActive);
		Assert.Equal("A_switch_on", sw.sprite.GetCurrentSpriteDef().name);
		// The switch's save records "y".
		Assert.Equal("y", sw.GetComponent<SavedData>().stringToSave);
		Assert.Contains("message: PULLEY_DONE", World.Wait(5));
		// After the success message input is still locked and the switch still possessed.
		Assert.True(Player.inputDisabled && sw.isPossessed);
		World.Wait(3.5f);
		// 3.5 s later the ghost is freed and the switch can no longer be possessed.
		Assert.False(Player.inputDisabled || sw.isPossessed || sw.possessable);
	}

	[Fact]
	public void ThreeDoorSwitchesOpenOneOfTwoDoorsByTheirCombination() {
		World.Play();
		TriggerSwitch[] sw = new TriggerSwitch[3];
		TriggerDoor[] doors = new TriggerDoor[2];
		TriggerMessage[] msgs = new TriggerMessage[2];
		Host.Build(() => {
			for (int i = 0; i < 2; i++) {
				GameObject go = Make("door" + i, 30 + i);
				doors[i] = Trig<TriggerDoor>(go);
				// Only the right-hand door has a block, which hides when the door opens.
				doors[i].references = i == 0 ? new GameObject[0] : new[] { Make("block" + i, 30 + i) };
				msgs[i] = Msg("DOOR_SHUT" + i);
			}
			// The switches stand at x = 33 to 35, away from the player, and are set directly.
			for (int i = 0; i < 3; i++) sw[i] = Trig<TriggerSwitch>(Make("switch" + i, 33 + i));
			for (int i = 0; i < 3; i++) {
				Ch1_scr1_DoorSwitchUse use = sw[i].gameObject.AddComponent<Ch1_scr1_DoorSwitchUse>();
				sw[i].switchAction = use;
				use.isPrimary = i == 0;
				use.linkToSwitch1 = sw[0]; use.linkToSwitch2 = sw[1]; use.linkToSwitch3 = sw[2];
				use.leftDoorTrigg = doors[0]; use.rightDoorTrigg = doors[1];
				use.leftDoorMessage = msgs[0]; use.rightDoorMessage = msgs[1];
			}
		});
		// Lets the built objects run a first frame before any switch is set.
		World.Wait(0.1f);
		// setSwitch is what a possessed switch calls on up and down (see the pulley test).
		sw[1].setSwitch(false); // all off
		// With all switches off the right door opens and the left door's message becomes active.
		Assert.True(doors[1].doorOpened && !doors[0].doorOpened && msgs[0].isActive && !msgs[1].isActive);
		Assert.False(doors[1].references[0].activeSelf);
		sw[0].setSwitch(true); // any other combination closes both, the right one half a second later
		World.Wait(0.3f);
		// 0.3 s after the change the right door is still open with its message.
		Assert.True(doors[1].doorOpened && msgs[1].isActive);
		World.Wait(0.3f);
		// By 0.6 s it has closed.
		Assert.False(doors[1].doorOpened);
		sw[2].setSwitch(true); // 1 and 3 on
		// Switches 1 and 3 on open the left door and make only the right door's message active.
		Assert.True(doors[0].doorOpened && !doors[1].doorOpened && !msgs[0].isActive && msgs[1].isActive);
		sw[2].setSwitch(false); // the left door, with no block, closes again
		// The left door is shut again and its trigger active.
		Assert.True(!doors[0].doorOpened && doors[0].isActive);
	}

	[Fact]
	public void ClosetTogglesWithOButOneOpenedByScriptOnlyWhileTheGhostIsHere() {
		World.Play();
		TriggerCloset[] closets = new TriggerCloset[2];
		Host.Build(() => {
			for (int i = 0; i < 2; i++) {
				closets[i] = Trig<TriggerCloset>(Make("closet" + i, 20 + 2 * i));
				// The closet's own object is its sprite.
				closets[i].closetSpriteObj = closets[i].gameObject;
				closets[i].gameObject.AddComponent<tk2dAnimatedSprite>();
			}
			closets[1].isOpenedByScript = true;
		});
		tk2dAnimatedSprite sprite = closets[0].GetComponent<tk2dAnimatedSprite>();
		Put(20);
		World.Press("O");
		Assert.True(closets[0].isOpen);
		// Opening shows frame 1 of the closet's animation and closing frame 0.
		Assert.Equal(1, sprite.CurrentFrame);
		// Presses are 0.2 s apart.
		World.Wait(0.2f);
		World.Press("O");
		Assert.False(closets[0].isOpen);
		Assert.Equal(0, sprite.CurrentFrame);
		Put(22);
		World.Press("O");
		// A closet opened by script ignores O while the ghost is not there.
		Assert.False(closets[1].isOpen);
		closets[0].ghostIsHere = closets[1].ghostIsHere = true;
		World.Wait(0.2f);
		World.Press("O");
		// With ghostIsHere set, O opens it.
		Assert.True(closets[1].isOpen);
		Put(20);
		World.Press("O");
		// With ghostIsHere also set on the first closet, O leaves it shut.
		Assert.False(closets[0].isOpen);
	}

	// The example's crawl space at 26.5 is the human's: the ghost floats through it as it is.
	[Fact]
	public void CrawlZoneCrouchesThePlayerSlowsHerAndStandsHerUpOnLeaving() {
		World.Enter("room_puzzles");
		World.Press("ghost");
		Put(25, -1);
		World.Press("right", 1);
		Assert.Equal(Player.FORM_GHOST, Player.activeForm);
		// The ghost passing through must not throw.
		Assert.DoesNotContain("Exception", World.Log.ToString());
		World.Press("ghost");
		// Returns to the body and waits for it.
		World.Wait(2);
		BoxCollider box = Body.GetComponent<BoxCollider>();
		// The collider's size is kept to check it is restored after the crawl.
		Vector3 size = box.size;
		Put(25.8f);
		World.Press("right", 0.25f);
		World.Wait(1);
		Assert.Equal(Player.FORM_CROUCH, Player.activeForm);
		Assert.Equal(Player.speed_crawl, Player.speed);
		// Crouching lowers the collider to a height of 0.34.
		Assert.Equal(0.34f, box.size.y);
		float x = Body.transform.position.x;
		World.Press("right", 3);
		Assert.InRange(Body.transform.position.x - x, 1.5f, 2.5f); // half the crawl speed
		World.Wait(1);
		// A second after leaving the crawl zone she stands again, walks at walking speed and has
		// the collider size from before.
		Assert.Equal(Player.FORM_HUMAN, Player.activeForm);
		Assert.Equal(Player.speed_walk, Player.speed);
		Assert.Equal(size, box.size);
	}

	[Fact]
	public void PlayerClimbsUpOntoTheDresserWithUpAndDownAgainWithDown() {
		World.Play();
		GameObject dresser = null;
		GameObject[] refs = null;
		Host.Build(() => {
			// The dresser stands at x = 50 on the floor.
			dresser = Make("dresser", 50);
			dresser.AddComponent<Rigidbody>();
			// The side and top are dresser children; onTop and floor are the climbing targets.
			refs = new[] { Make("side", 50, 0, dresser), Make("top", 50, 0, dresser), Make("onTop", 50, 0), Make("floor", 50) };
			refs[0].AddComponent<BoxCollider>().isTrigger = refs[1].AddComponent<BoxCollider>().isTrigger = true;
			Trig<TriggerClimbUp>(Make("climbUp", 50, -1, dresser)).references = new[] { refs[0], refs[1], refs[2] };
			// The climb-down trigger sits at 50.15 on the dresser top, y = 0.
			Trig<TriggerClimbDown>(Make("climbDown", 50.15f, 0, dresser)).references = new[] { refs[0], refs[1], refs[3] };
		});
		Put(50);
		World.Press("up");
		World.Wait(0.5f);
		// Pressing up puts the player on the dresser top near the climb-down trigger.
		Assert.InRange(Body.transform.position.x, 50.14f, 50.16f);
		Assert.Equal(0, Body.transform.position.y);
		// On top the dresser is kinematic and its side and top are solid, and input returns.
		Assert.True(dresser.rigidbody.isKinematic && !refs[0].collider.isTrigger && !refs[1].collider.isTrigger);
		Assert.False(Player.inputDisabled);
		World.Press("down");
		World.Wait(0.5f);
		Assert.Equal(-1, Body.transform.position.y);
		// Down puts her back on the floor and turns the dresser's side back into a trigger.
		Assert.True(!dresser.rigidbody.isKinematic && refs[0].collider.isTrigger && !Player.inputDisabled);
	}

	[Fact]
	public void LadderClimbsUpToItsTargetWithInputOffAndALockedWayDownStaysShut() {
		World.Play();
		Host.Build(() => {
			TriggerLadderClimb up = Trig<TriggerLadderClimb>(Make("ladderFoot", 55));
			TriggerLadderClimb down = Trig<TriggerLadderClimb>(Make("ladderTop", 55, 2));
			// The foot only climbs up; the top is set never to lead down.
			up.climbDown = false;
			up.climbTo = down.transform;
			down.climbTo = up.transform;
			down.canClimbDown = false;
		});
		Put(55);
		World.Press("up", 0.2f);
		World.Wait(1);
		// A second into the climb input is locked and she counts as climbing.
		Assert.True(Player.inputDisabled && Player.isClimbingStairs);
		World.Wait(2);
		Assert.Equal(2, Body.transform.position.y, 3);
		// Three seconds in she is at the top, y = 2, with input back.
		Assert.False(Player.inputDisabled || Player.isClimbingStairs);
		World.Press("down");
		World.Wait(1);
		// Down at the top does nothing, since that way down is locked.
		Assert.Equal(2, Body.transform.position.y, 3);
	}

	[Fact]
	public void StuckDoorWontOpenWhileItsFloorSwitchIsPushedAndOpensWhenFree() {
		World.Play();
		ch1_gh1_stuckdoor_triggerdoor door = null;
		GameObject crate = null;
		Host.Build(() => {
			TriggerFloorSwitch plate = Trig<TriggerFloorSwitch>(Make("plate", 42));
			crate = Make("crate", 42);
			// The crate is on the plate, which keeps the door stuck.
			plate.references = new[] { crate };
			door = Trig<ch1_gh1_stuckdoor_triggerdoor>(Make("stuckDoor", 40));
			door.references = new[] { Make("doorBlock", 40) };
			door.linkToTriggerFloorSwitch = plate;
			door.doorIsStuckMsg = "DOOR_IS_STUCK";
			Saved<ch1_gh1_stuckdoor_triggerdoor_save>(door.gameObject, 73);
		});
		Put(40);
		// O at the door shows the stuck message and leaves it closed.
		Assert.Contains("message: DOOR_IS_STUCK", World.Press("O"));
		Assert.False(door.doorOpened);
		// The crate is moved off the plate.
		crate.transform.position = new Vector3(44, -1, 0);
		Put(38);
		// The step out to 38 and back lets the door's trigger see the player again.
		Put(40);
		World.Press("O");
		// The door opens, the plate's trigger turns off and the block is hidden.
		Assert.True(door.doorOpened && !door.linkToTriggerFloorSwitch.isActive);
		Assert.False(door.references[0].activeSelf);
		// The opening is saved as "y".
		Assert.Equal("y", door.GetComponent<SavedData>().stringToSave);
	}

	[Fact]
	public void AlonzosDialogPutsOutTheFireAndTheFireplaceSlidesOpenSwappingLightAndSound() {
		World.Play();
		ch1_gh1_fireplace fire = null;
		TriggerLight lamp = null;
		TriggerSoundArea area = null;
		Host.Build(() => {
			GameObject go = Make("fireplace", 60);
			go.AddComponent<tk2dClippedSprite>();
			fire = go.AddComponent<ch1_gh1_fireplace>();
			ch1_gh1_fireplace_save save = Saved<ch1_gh1_fireplace_save>(go, 74);
			fire.secretDoorAudioSource = Snd(go); fire.fireLoop = Snd(go); fire.fireExtinguish = Snd(go);
			fire.linkToFireAnimation = Make("fire", 60);
			fire.linkToFireAnimation.AddComponent<tk2dSpriteAnimator>();
			fire.triggerLightLink = Trig<TriggerLight>(Make("fireLight", 60));
			fire.triggerLightLamp = lamp = Trig<TriggerLight>(Make("lamp", 60));
			lamp.isActive = false;
			fire.soundArea = area = Trig<TriggerSoundArea>(Make("crackle", 60));
			area.audioSourceLink = Snd(area.gameObject);
			fire.pianoTriggMsg = Trig<TriggerMessage>(Make("piano", 64));
			// The basement door starts inactive, with no message.
			fire.linkToBasementDoor = Trig<TriggerChangeScene>(Make("basement", 66));
			fire.linkToBasementDoor.isActive = false;
			fire.linkToBasementDoor.changeSceneMessage = "";
			GameObject alonzo = Make("alonzo", 60, -1, Make("alonzoRoot", 60));
			ch1_gh1_alonzo_dialog_finish finish = alonzo.AddComponent<ch1_gh1_alonzo_dialog_finish>();
			finish.firePlaceLink = fire;
			finish.alonzoPlaying = Make("alonzoPlaying", 61);
			finish.alonzoPlaying.AddComponent<AudioSource>();
			// The save component is linked to the finish handler.
			save.alonzoDialogFinished = finish;
			Dialog(alonzo, finish);
		});
		Put(60);
		// At the fireplace its fire light is the player's current light, and the crackle and fire
		// loop are playing.
		Assert.Same(fire.triggerLightLink, Player.crntLightActive);
		Assert.True(area.audioSourceLink.isPlaying && fire.fireLoop.isPlaying);
		// The dialog shows the key itself as its text.
		Assert.Contains("dialog: DIALOG_PUZZLE_TEXT", World.Press("O") + World.Wait(1));
		World.Press("O");
		// Closing the dialog puts the fire out: the loop stops and input is locked.
		Assert.True(fire.fireExtinguish.isPlaying && !fire.fireLoop.isPlaying && Player.inputDisabled);
		World.Wait(1);
		// A second later the fireplace animates, the lamp is on and the fire light off.
		Assert.True(fire.animate && lamp.isActive && !fire.triggerLightLink.isActive);
		World.Wait(4.5f);
		// 4.5 s later the fireplace object is gone, input is back and the crackle has stopped.
		Assert.False(fire.gameObject.activeSelf || Player.inputDisabled || area.audioSourceLink.isPlaying);
		Assert.Same(lamp, Player.crntLightActive);
		// The basement door is then active, the fireplace counts as open and the save holds "y".
		Assert.True(fire.linkToBasementDoor.isActive && fire.isOpen);
		Assert.Equal("y", fire.GetComponent<SavedData>().stringToSave);
	}

	[Fact]
	public void DiggingDoorStartsTheDialogThenArmsRedLightsAndTheSinkingDeath() {
		World.Play();
		ch1_gh3_startdig dig = null;
		Light red = null;
		Host.Build(() => {
			// The dig door lies on the lower floor at y = -5.39.
			GameObject go = Make("digDoor", 70, -5.39f);
			TriggerDoor door = Trig<TriggerDoor>(go);
			door.references = new[] { Make("digBlock", 70) };
			dig = go.AddComponent<ch1_gh3_startdig>();
			// The dig runs once the door has opened.
			door.actionAfterOpen = dig;
			Saved<ch1_gh3_startdig_save>(go, 75);
			dig.arms = Make("arms", 70);
			// Three arms start hidden; the sequence shows them one by one.
			for (int i = 0; i < 3; i++) Make("arm", 70, -5, dig.arms).SetActive(false);
			dig.dialog1 = Dialog(Make("digDialog", 80), Make("digFinish", 80).AddComponent<ch1_gh3_digging_finishdiag1>());
			((ch1_gh3_digging_finishdiag1)dig.dialog1.FinishDiag).doorTrig = dig;
			dig.torches = Make("torches", 70);
			dig.torchesRed = Make("torchesRed", 70);
			dig.torchesRed.SetActive(false);
			dig.normalLight = Make("light", 70);
			dig.redLightObj = Make("redLight", 70);
			dig.redLightObj.AddComponent<Light>();
			dig.redLightObj.SetActive(false);
			dig.ladder = Make("ladder", 72);
			dig.lowerLaddTrigg = Trig<TriggerLadderClimb>(Make("ladderFoot", 72, -3));
			dig.premonitionAudioSource = Snd(go);
			dig.mainRampAudioSource = Snd(go);
			dig.pianoAudioSource = dig.handsStartLoopAudioSource = dig.booAudioSource = dig.premonitionStopAudioSource = Snd(go);
			dig.flash1AudioSource = dig.flash2AudioSource = dig.flashFinalAudioSource = dig.backupLoopAudioSource = Snd(go);
			red = Make("torchLight", 74).AddComponent<Light>();
			// The red torch's light trigger starts inactive.
			Trig<TriggerLight>(red.gameObject).isActive = false;
			dig.triggerLights = new[] { red };
			dig.redLightsColor = Color.red;
		});
		// The premonition sound is started so the test can see the door stop it.
		dig.premonitionAudioSource.Play();
		Put(70, -5.39f);
		Assert.Contains("dialog: DIALOG_PUZZLE_TEXT", World.Press("O") + World.Wait(1));
		Assert.False(dig.premonitionAudioSource.isPlaying);
		// Opening the door saves "y|y".
		Assert.Equal("y|y", dig.GetComponent<SavedData>().stringToSave);
		World.Press("O");
		Assert.True(Player.inputDisabled && dig.arms.transform.GetChild(0).gameObject.activeSelf);
		// Once the dialog ends, input is locked, the first arm shows and the lower ladder no
		// longer leads down.
		Assert.False(dig.lowerLaddTrigg.canClimbDown);
		World.Wait(3);
		// Three seconds on, the third arm, red torches and red light show, the run starts, the
		// torch light turns on, red, and the main ramp sound plays.
		Assert.True(dig.arms.transform.GetChild(2).gameObject.activeSelf && dig.torchesRed.activeSelf && dig.redLightObj.activeSelf);
		Assert.True(dig.startRunning && red.GetComponent<TriggerLight>().isActive && dig.mainRampAudioSource.isPlaying);
		Assert.Equal(Color.red, red.color);
		Assert.DoesNotContain("Player die()", World.Wait(19) + World.Log);
		// Nineteen seconds more bring no death, but the player is slowed below 0.3 and has sunk
		// below the floor.
		Assert.True(Player.speed < 0.3f && Body.transform.position.y < -5.4f);
		World.Wait(4);
		// Four seconds later the player dies.
		Assert.Contains("Player die()", World.Log.ToString());
	}

	// The example's puzzle room: the ghost pulls the pulley, the dig kills, and the reloaded room
	// loads what its objects recorded before the death.
	[Fact]
	public void DeathReloadKeepsThePulleyDoneAndTheDigOff() {
		World.Enter("room_puzzles");
		World.Press("ghost");
		// 2.5 s right as the ghost reaches the room's pulley switch.
		Assert.Contains("prompt O: Possess", World.Press("right", 2.5f));
		World.Press("O");
		// Up pulls it and nine seconds let the door sequence end.
		World.Press("up", 1);
		World.Wait(9);
		World.Press("ghost");
		World.Wait(2);
		// Back in the body at the dig door on the lower floor.
		Put(24.5f, -5.39f);
		Assert.Contains("dialog: Dig", World.Press("O") + World.Wait(1));
		World.Press("O");
		// Thirty seconds cover the sinking death and the room's reload.
		World.Wait(30);
		// The reloaded room loads save id 156.
		Assert.Contains(":SAVEDATA Loading SAVE_ID 156", World.Log.ToString());
		Assert.False(GameObject.Find("pulleySwitch").GetComponent<TriggerSwitch>().possessable);
		// The dig object is gone after the reload.
		Assert.Null(Object.FindObjectOfType<ch1_gh3_startdig>());
	}

	// The example's Anastasio on the dig floor at 27: without the bell he stays; with the bell from
	// 21.5 his lantern lights and he follows, the dark at 29.5 no longer blocks and its message is off.
	static Ch1_scr1_anastasio FollowAnastasio() {
		World.Enter("room_puzzles");
		Ch1_scr1_anastasio an = Object.FindObjectOfType<Ch1_scr1_anastasio>();
		Put(27, -5.39f);
		// Without the bell his dialog says he lost it, and two pages later his lantern is still
		// out.
		Assert.Contains("dialog: I lost my bell", World.Press("O") + World.Wait(1));
		World.Press("O"); World.Wait(1); World.Press("O"); World.Wait(1);
		Assert.False(an.lanternLight.activeSelf);
		Put(21.5f, -5.39f);
		// The bell lies at 21.5 on the same floor.
		Assert.Contains("inventory: BELL", World.Press("O"));
		Put(27, -5.39f);
		Assert.Contains("dialog: My bell!", World.Press("O") + World.Wait(1));
		World.Press("O");
		// The second page ends the dialog and he starts to follow.
		World.Wait(1);
		return an;
	}

	[Fact]
	public void AnastasioGivenTheBellFollowsWithHisLanternAndTheDarkGivesWay() {
		Ch1_scr1_anastasio an = FollowAnastasio();
		// His done event is recorded under save id 309.
		Assert.Contains("Event 'done' at SAVE_ID 309", World.Log.ToString());
		Assert.True(an.lanternLight.activeSelf && !Player.inputDisabled);
		Assert.False(an.blockerObject1.activeSelf || an.disableDialog.isActive);
		// The dark message no longer reacts to any collider.
		Assert.Equal(TriggerBasic.triggerReactsWith.none, an.disableMsg1.triggerCollider);
		World.Press("right", 1.5f);
		// After 1.5 s of walking right he has followed past 27.8 but stays behind the player.
		Assert.InRange(an.anastasioObject.transform.position.x, 27.8f, Body.transform.position.x);
		// Walking right flips his sprite.
		Assert.Equal(-1, an.ghostSprite.scale.x);
		// After a return the saved dialog needs no bell: its end still makes him follow.
		Application.LoadLevel("room_puzzles");
		World.Wait(3);
		Put(27, -5.39f);
		Assert.Contains("dialog: My bell!", World.Press("O") + World.Wait(1));
		World.Press("O");
		// After the return the dialog again ends with him at 27 with his lantern, and the cave-in
		// is shown too.
		Assert.Contains("anastasio x=27.00 lantern | cave-in", World.Wait(1));
	}

	[Fact]
	public void ClimbingTheLadderStopsAnastasioAndPutsTheDarkBack() {
		Ch1_scr1_anastasio an = FollowAnastasio();
		// x = 23 is the ladder's foot on this floor.
		Put(23, -5.39f);
		World.Press("up");
		// Climbing keeps him at 27 and restores the blocker, dialog, unlit lantern and the message
		// that reacts to the human.
		Assert.Equal(27, an.anastasioObject.transform.position.x);
		Assert.True(an.blockerObject1.activeSelf && an.disableDialog.isActive);
		Assert.False(an.lanternLight.activeSelf);
		Assert.Equal(TriggerBasic.triggerReactsWith.human, an.disableMsg1.triggerCollider);
	}

	// The example's cave-in at 30: walking in darkens the screen; 0.7 s later the rocks drop with
	// shake, rumble and dust; back in the room they lie where they fell.
	[Fact]
	public void CaveInDarkensThenDropsWithShakeAndStaysDownAfterAReturn() {
		World.Enter("room_puzzles");
		Ch1_scr1_caveinTrigger cave = Object.FindObjectOfType<Ch1_scr1_caveinTrigger>();
		Put(30);
		// Half a second in, the rocks are high at y = 2.03 and the screen partly dark.
		Assert.Contains("cave-in rocks y=2.03 | darkness 0.", World.Wait(0.5f));
		// 0.2 s later they have dropped to 0.93 with dust and rumble, the screen is fully dark and
		// the camera shakes.
		Assert.Contains("cave-in rocks y=0.93 dust rumble | darkness 1.00 | camera shakes", World.Wait(0.2f));
		Application.LoadLevel("room_puzzles");
		World.Wait(3);
		cave = Object.FindObjectOfType<Ch1_scr1_caveinTrigger>();
		// After the return the rocks lie at their end height and the trigger stays off.
		Assert.Equal(cave.endY, cave.caveinGraphics.transform.localPosition.y);
		Assert.False(cave.isActive);
	}

	// The example's flying hawk at 32: after its dialog only U (or ghost) unlocks the player, and
	// it leaves the body.
	[Fact]
	public void FlyingHawkDialogLocksInputUntilUThenTheFormChanges() {
		World.Enter("room_puzzles");
		Put(32);
		World.Press("O"); World.Wait(1); World.Press("O"); World.Wait(1);
		// After two pages, O shows the prompt to leave the body with U.
		Assert.Contains("prompt U: Leave your body", World.Press("O"));
		World.Press("right", 1);
		// Walking does nothing: input stays locked at x = 32.
		Assert.Equal(32, Body.transform.position.x, 2);
		Assert.True(Player.inputDisabled);
		// U removes the prompt and the ghost comes out.
		Assert.DoesNotContain("prompt U", World.Press("U"));
		Assert.Equal(Player.FORM_GHOST, Player.activeForm);
	}

	// The example's step at 34 after the hawk turns leaving the body off.
	[Fact]
	public void StepAfterTheFlyingHawkTurnsFormSwitchingOff() {
		World.Enter("room_puzzles");
		Put(33);
		// Half a second right from 33 crosses the step at 34.
		World.Press("right", 0.5f);
		World.Press("ghost");
		// The ghost press after it leaves her in human form.
		Assert.Equal(Player.FORM_HUMAN, Player.activeForm);
	}
}
