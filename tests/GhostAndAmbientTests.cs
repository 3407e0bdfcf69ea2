// Possession, the amulet, the wall crack and the ambient scripts, in the example's first scene with
// extra objects built from the real classes.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the first scene with World.Play, adds game components on new GameObjects inside
/// Host.Build, then drives them with held keys and waits while checking object state and the state
/// text. Build and Audio are the shared builders: Build places a component at a point and, for any
/// TriggerBasic, sets an empty list of triggers to disable; Audio attaches a source whose clip has
/// a given length. The tests cover possession, the amulet, the wall crack, rain, scare sounds, the
/// boo, the tunnel creature, short messages and two ghost animations.
/// </summary>
public class GhostAndAmbientTests {
	/// <summary>
	/// The component is made inside the Host.Build callback and handed out through the captured
	/// local, which is only set once that callback has run.
	/// </summary>
	static T Build<T>(string name, float x, float y) where T : Component {
		T made = null;
		Host.Build(() => {
			GameObject go = new GameObject(name);
			go.transform.position = new Vector3(x, y, 0);
			made = go.AddComponent<T>();
			// For components that are not triggers the cast gives null, so the list is only set on
			// triggers.
			TriggerBasic t = made as TriggerBasic;
			if (t) t.disableTriggersWhenActivated = new TriggerBasic[0];
		});
		return made;
	}

	/// <summary>
	/// The clip is named after its object plus "Clip", so each source can be told apart by its clip
	/// name.
	/// </summary>
	static AudioSource Audio(GameObject go, float clipLength) {
		AudioSource a = go.AddComponent<AudioSource>();
		a.clip = new AudioClip(go.name + "Clip", clipLength);
		return a;
	}

	/// <summary>
	/// Reads whichever form is active, so it follows the ghost while the ghost is out and the body
	/// otherwise.
	/// </summary>
	static float PlayerX { get { return Player.activeFormObject.transform.position.x; } }

	[Fact]
	public void GhostPossessesTheCandleMovesItAndLeavesIt() {
		World.Play();
		World.Press("ghost", 1);
		// Three short steps after one second as the ghost bring it into the candle's trigger.
		for (int i = 0; i < 3; i++) World.Press("right", 0.25f);
		Assert.Contains("prompt O: Possess ^2O^0", Program.State());
		ItemPickup candle = GameObject.Find("candle_trigger").GetComponent<ItemPickup>();
		// The trigger is a child of the candle's body, and that body is what possession moves and
		// the camera follows.
		GameObject body = candle.transform.parent.gameObject;
		Assert.Contains("message: Move it with the ^2arrows^0", World.Press("O"));
		Assert.True(candle.isPossessed);
		Assert.Same(body, MyCamera.objectToFollow);
		World.Press("right", 1);
		// One second of right arrow moves the possessed body to about x = 2, and the player's form
		// moves with it to three decimals.
		Assert.InRange(body.transform.position.x, 1.9f, 2.1f);
		Assert.Equal(body.transform.position.x, PlayerX, 3);
		// A second O releases the candle: the camera goes back to the player's form and the body
		// no longer moves with the arrows.
		World.Press("O");
		Assert.False(candle.isPossessed);
		Assert.Same(Player.activeFormObject, MyCamera.objectToFollow);
		float candleX = body.transform.position.x;
		World.Press("right", 0.5f);
		Assert.Equal(candleX, body.transform.position.x);
		// The ghost walks on past the left-behind candle by more than 0.5 in half a second.
		Assert.True(PlayerX > candleX + 0.5f);
		// Possessing an item never picks it up.
		Assert.Empty(Inventory.slotsAll);
	}

	[Fact]
	public void UnpossessableItemGivesTheGhostNoPromptAndStaysPut() {
		World.Play();
		ItemPickup candle = GameObject.Find("candle_trigger").GetComponent<ItemPickup>();
		// Set before the ghost leaves the body, so the trigger never offers possession.
		candle.possessable = false;
		World.Press("ghost", 1);
		for (int i = 0; i < 3; i++) World.Press("right", 0.25f);
		World.Press("O");
		Assert.False(candle.isPossessed);
		Assert.DoesNotContain("Possess", Program.State());
		// The O press must not lock input when there is nothing to possess.
		Assert.False(Player.inputDisabled);
	}

	[Fact]
	public void AmuletGlowsAndSoundsNearItsTriggerAndGoesQuietAfter() {
		World.Play();
		// The amulet trigger lies 2.5 to the right on the floor line at y = -1.
		TriggerAmulet amulet = Build<TriggerAmulet>("amuletTrigger", 2.5f, -1);
		AmuletPosition pos = null;
		Host.Build(() => {
			// Starting on the off clip lets the test see the switch to the blue glow.
			Player.elenaAmulet.AddComponent<tk2dSpriteAnimator>().Play("Animation_AmuletGlow_off");
			// A material is needed so the test can read the glow's alpha after it fades out.
			Player.elenaAmulet.AddComponent<MeshRenderer>().sharedMaterial = new Material();
			amulet.audioSourceLink = amulet.gameObject.AddComponent<AudioSource>();
			amulet.audioSourceLink.loop = true;
			// The first clip is named "blue" and is the one expected to play inside this trigger.
			amulet.amuletSoundClips = new[] { new AudioClip("blue", 5), new AudioClip("red", 5) };
			amulet.humanThroughGhostSnd = Audio(new GameObject("through"), 3);
			GameObject sprite = new GameObject("amuletSprite");
			// The sprite starts at z = -3; the test later checks it follows the player's x while
			// keeping that z.
			sprite.transform.position = new Vector3(0, 0, -3);
			sprite.AddComponent<MeshRenderer>();
			pos = sprite.AddComponent<AmuletPosition>();
			pos.amuletPositionObj = Player.elenaAmulet;
			pos.amuletTransform = Player.humanFormObject.transform;
		});
		// The key is held through Host.Run calls rather than with World.Press, so the walk spans
		// several checks.
		Input.SetKey("right", true);
		Host.Run(1.1f);
		Assert.True(Player.elenaAmulet.activeSelf);
		Assert.Equal("Animation_AmuletGlow_blue", Player.elenaAmulet.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.Equal("blue", amulet.audioSourceLink.clip.name);
		Assert.True(amulet.audioSourceLink.isPlaying);
		Assert.True(amulet.humanThroughGhostSnd.isPlaying);
		Assert.True(pos.renderer.enabled);
		Assert.Equal(PlayerX, pos.transform.position.x, 3);
		Assert.Equal(-3, pos.transform.position.z);
		// Shortly after entering the volume is only partly up, and 0.15 s later it is above 0.9,
		// so the sound ramps in rather than starting loud.
		Assert.InRange(amulet.audioSourceLink.volume, 0.2f, 0.6f);
		Host.Run(0.15f);
		Assert.True(amulet.audioSourceLink.volume > 0.9f, "x=" + PlayerX + " volume " + amulet.audioSourceLink.volume);
		// One more second of walking takes the player past the trigger; 0.2 s after stopping the
		// amulet is hidden, silent, fully transparent and its sprite is off.
		Host.Run(1);
		Input.SetKey("right", false);
		Host.Run(0.2f);
		Assert.False(Player.elenaAmulet.activeSelf);
		Assert.False(amulet.audioSourceLink.isPlaying);
		Assert.Equal(0, Player.elenaAmulet.renderer.sharedMaterial.color.a);
		Assert.False(pos.renderer.enabled);
	}

	[Fact]
	public void AmuletStaysOffInChapterFour() {
		World.Play();
		// The chapter is read from a key built from the player id; it is set before the trigger is
		// built.
		PlayerPrefs.SetString("Player" + SavedSettings.PlayerId + "_Chapter", "Chapter 4");
		TriggerAmulet amulet = Build<TriggerAmulet>("amuletTrigger", 1, -1);
		Host.Build(() => {
			amulet.audioSourceLink = amulet.gameObject.AddComponent<AudioSource>();
			amulet.amuletSoundClips = new[] { new AudioClip("blue", 5) };
		});
		World.Press("right", 0.5f);
		// Even inside its trigger the amulet stays inactive in this chapter.
		Assert.False(amulet.isActive);
		Assert.False(Player.elenaAmulet.activeSelf);
	}

	[Fact]
	public void WallCrackTurnsTheGhostIntoAWhispAndBack() {
		World.Play();
		World.Press("ghost", 1);
		// The wait lets the ghost finish leaving the body before the crack is placed half a unit
		// to its right.
		World.Wait(1);
		GameObject ghost = Player.ghostFormObject;
		// The ghost's glow is the first Light among its children.
		Light glow = ghost.GetComponentInChildren<Light>();
		Light2D halo = null;
		Vector3 at = ghost.transform.position;
		ch1_gh2_labyrinth_wallcrack crack = Build<ch1_gh2_labyrinth_wallcrack>("crack", at.x + 0.5f, at.y);
		Host.Build(() => {
			GameObject h = new GameObject("halo");
			h.transform.parent = ghost.transform;
			halo = h.AddComponent<Light2D>();
		});
		// An odd local position is set so the test can check the ghost's glow returns to it after
		// the whisp form.
		glow.transform.localPosition = new Vector3(0.1f, 0.2f, 0.3f);
		Assert.Contains("prompt O: Slip through the crack ^2O^0", World.Press("right", 0.25f));
		World.Press("O", 0.2f);
		// As a whisp the collider shrinks to radius 0.06 and turns to the z axis, the glow halves
		// and moves to (0, 0, 0.18), and input is locked during the change.
		Assert.Equal(Player.FORM_WHISP, Player.activeForm);
		Assert.Equal(0.06f, ghost.GetComponent<CapsuleCollider>().radius);
		Assert.Equal(2, ghost.GetComponent<CapsuleCollider>().direction);
		Assert.Equal(0.5f, glow.intensity);
		Assert.Equal(new Vector3(0, 0, 0.18f), glow.transform.localPosition);
		Assert.True(Player.inputDisabled);
		// A second later input returns, the glow's range is 0.39 and the halo's radius 0.2.
		World.Wait(1);
		Assert.False(Player.inputDisabled);
		Assert.Equal(0.39f, glow.range, 3);
		Assert.Equal(0.2f, halo.LightRadius, 3);
		// O again, then 1.2 s, restores the ghost: radius 0.5 on the y axis, intensity 1, range
		// 10, halo 1 and the glow's earlier local position.
		World.Press("O", 0.2f);
		World.Wait(1.2f);
		Assert.Equal(Player.FORM_GHOST, Player.activeForm);
		Assert.Equal(0.5f, ghost.GetComponent<CapsuleCollider>().radius);
		Assert.Equal(1, ghost.GetComponent<CapsuleCollider>().direction);
		Assert.Equal(1, glow.intensity, 3);
		Assert.Equal(10, glow.range, 3);
		Assert.Equal(1, halo.LightRadius, 3);
		Assert.Equal(new Vector3(0.1f, 0.2f, 0.3f), glow.transform.localPosition);
	}

	[Fact]
	public void RainyRoomKeepsTheBodyAndFlashesLightningWithLateThunder() {
		World.Play();
		Host.LoadScene("room_systems");
		WW_rain rain = Object.FindObjectOfType<WW_rain>();
		// Pinning both ranges makes the flashes regular: about 0.5 s of light, then 2 s of dark.
		rain.offMin = rain.offMax = 2;
		rain.onMin = rain.onMax = 0.5f;
		// In this room pressing ghost keeps the human form.
		Assert.Contains("form=HUMANFORM", World.Press("ghost", 1));
		Assert.True(rain.rainParticle.isPlaying);
		Assert.True(rain.rainAudioSource.isPlaying);
		World.Wait(0.8f);
		// The light comes on between the 0.8 s and 1.0 s checks, without thunder yet.
		Assert.False(rain.l.enabled);
		World.Wait(0.2f);
		Assert.True(rain.l.enabled);
		Assert.False(rain.lightingAudioSource.isPlaying);
		World.Wait(0.5f);
		Assert.False(rain.l.enabled);
		World.Wait(1.5f);
		// The thunder is heard late, well into the dark that follows the flash, and the next flash
		// comes after it.
		Assert.True(rain.lightingAudioSource.isPlaying);
		World.Wait(0.5f);
		Assert.True(rain.l.enabled);
		// The room_ghost room lets the ghost out again.
		Host.LoadScene("room_ghost");
		Assert.Contains("form=GHOSTFORM", World.Press("ghost", 1));
	}

	[Fact]
	public void ScareAudioPlaysARandomClipAfterItsWait() {
		World.Play();
		WW_ScareAudio scare = null;
		Host.Build(() => {
			GameObject go = new GameObject("scare");
			go.AddComponent<AudioSource>();
			scare = go.AddComponent<WW_ScareAudio>();
			scare.dropClipsHere = new[] { new AudioClip("creak", 0.5f), new AudioClip("knock", 0.5f) };
			// Equal minimum and maximum make the first sound start between the 0.9 s and 1.1 s
			// checks.
			scare.waitTimeMin = scare.waitTimeMax = 1;
			scare.volumeMin = 0.2f; scare.volumeMax = 0.4f;
			scare.panRangeMin = -1; scare.panRangeMax = -0.5f;
		});
		World.Wait(0.9f);
		Assert.False(scare.audio.isPlaying);
		World.Wait(0.2f);
		Assert.True(scare.audio.isPlaying);
		Assert.Contains(scare.audio.clip, scare.dropClipsHere);
		Assert.InRange(scare.audio.volume, 0.2f, 0.4f);
		Assert.InRange(scare.audio.pan, -1, -0.5f);
		// The half-second clip has ended by the 1.6 s check, and the next has started by 2.1 s,
		// about a second after the first began.
		World.Wait(0.5f);
		Assert.False(scare.audio.isPlaying);
		World.Wait(0.5f);
		Assert.True(scare.audio.isPlaying);
	}

	[Fact]
	public void ScareAudioThatMustNotInterruptWaitsForItsSoundToEnd() {
		World.Play();
		WW_ScareAudio scare = null;
		Host.Build(() => {
			GameObject go = new GameObject("scare");
			go.AddComponent<AudioSource>();
			scare = go.AddComponent<WW_ScareAudio>();
			// The clip is longer than the wait: 1.5 s against 1 s.
			scare.dropClipsHere = new[] { new AudioClip("moan", 1.5f) };
			scare.waitTimeMin = scare.waitTimeMax = 1;
			scare.dontInterruptSound = true;
		});
		World.Wait(1.1f);
		Assert.True(scare.audio.isPlaying);
		// At 2.65 s the sound is playing but less than 0.2 s in, so the second clip waited for the
		// first to end near 2.5 s instead of cutting in at 2.0 s.
		World.Wait(1.55f);
		Assert.True(scare.audio.isPlaying);
		Assert.True(scare.audio.time < 0.2f);
	}

	[Fact]
	public void BooWakesOnlyForANearGhostHidesWhenFacedAndChasesItsBack() {
		World.Play();
		boo_script boo = null;
		Host.Build(() => {
			GameObject go = new GameObject("boo");
			// The boo stands three units to the right, on the floor line.
			go.transform.position = new Vector3(3, -1, 0);
			boo = go.AddComponent<boo_script>();
			boo.animator = go.AddComponent<tk2dSpriteAnimator>();
		});
		World.Press("right", 0.5f);
		// The human walking near it leaves it idle.
		Assert.Equal("Idle", boo.animator.CurrentClip.name);
		World.Press("ghost", 1);
		// Once the ghost is out and faces the boo, it hides and stays at x = 3.
		Assert.True(boo.closeEnough);
		Assert.Equal("Hide", boo.animator.CurrentClip.name);
		Assert.Equal(3, boo.transform.position.x);
		// Turning left shows it the ghost's back, so it chases and moves left.
		World.Press("left", 0.1f);
		Assert.Equal("Chase", boo.animator.CurrentClip.name);
		Assert.True(boo.transform.position.x < 3);
	}

	[Fact]
	public void TunnelTriggerShowsTheCreatureOnce() {
		World.Play();
		tunnel2_show_creature show = Build<tunnel2_show_creature>("tunnel", 0.5f, -1);
		GameObject creature = null;
		Host.Build(() => {
			creature = new GameObject("creature");
			creature.transform.parent = show.transform;
			show.creatureComponent = creature.AddComponent<CreatureX>();
			show.creatureSprite = creature;
		});
		World.Press("right", 0.25f);
		// Walking into the trigger moves the creature to this exact local x and shows no prompt.
		Assert.Equal(2.482369f, creature.transform.localPosition.x);
		Assert.DoesNotContain("prompt", Program.State());
		// Moving it back to zero and re-entering the trigger shows that the trigger acts only
		// once.
		creature.transform.localPosition = Vector3.zero;
		World.Press("left", 0.5f);
		World.Press("right", 0.5f);
		Assert.Equal(0, creature.transform.localPosition.x);
	}

	[Fact]
	public void ShortMessagesStackDownAndFadeAwayAfterTwoSeconds() {
		World.Play();
		ScreenMessages.showShortMessage("INV_ITEM_CANDLE_NAME");
		World.Wait(1);
		// The second message starts a second after the first; both show in order half a second
		// later.
		ScreenMessages.showShortMessage("INV_ITEM_CANDLE_DETAILS");
		World.Wait(0.5f);
		Assert.Contains("message: Candle | message: A candle.", Program.State());
		float y0 = 0;
		foreach (tk2dTextMesh t in Object.FindObjectsOfType(typeof(tk2dTextMesh)))
			if (t.text == "Candle") y0 = t.transform.position.y;
		// The first message sits at y = -0.4.
		Assert.Equal(-0.4f, y0, 3);
		// At 2.8 s the first message, shown for over two seconds, is gone while the second, at 1.8
		// s, remains.
		World.Wait(1.3f);
		Assert.DoesNotContain("Candle |", Program.State());
		Assert.Contains("message: A candle.", Program.State());
		// After the first message has gone, a new short message can still be shown.
		Assert.True(ScreenMessages.showShortMessage("INV_ITEM_CANDLE_NAME"));
	}

	[Fact]
	public void WhispFlashFollowsTheGhostAndGoesWhenItsClipEnds() {
		World.Play();
		World.Press("ghost", 1);
		GameObject flash = null;
		Host.Build(() => {
			flash = new GameObject("whispFlash");
			flash.AddComponent<tk2dSpriteAnimator>().playAutomatically = true;
			// The flash follows the ghost's transform.
			flash.AddComponent<AniElenaWhispFlashAni>().followObj = Player.ghostFormObject.transform;
		});
		World.Press("right", 0.2f);
		Vector3 ghost = Player.ghostFormObject.transform.position;
		Assert.Equal(ghost.x, flash.transform.position.x, 3);
		// The flash keeps the ghost's x and sits 0.5 nearer the camera in z.
		Assert.Equal(ghost.z - 0.5f, flash.transform.position.z, 3);
		World.Wait(0.5f);
		// Unity's bool test on a destroyed object gives false, so this checks the flash removed
		// itself when its clip ended.
		Assert.False(flash);
	}

	[Fact]
	public void ReturnToBodyAnimationHoldsTheCameraThenHandsItToTheBody() {
		World.Play();
		World.Press("ghost", 1);
		// A second short ghost press starts the return animation.
		World.Press("ghost", 0.1f);
		AniElenaAstralBackToBodyAni back = (AniElenaAstralBackToBodyAni)Object.FindObjectOfType(typeof(AniElenaAstralBackToBodyAni));
		// While the return plays the camera follows the animation's object and the form is still
		// ghost.
		Assert.Same(back.gameObject, MyCamera.objectToFollow);
		Assert.Equal(Player.FORM_GHOST, Player.activeForm);
		World.Wait(1);
		// A second later the animation object is destroyed, the human form is active and the
		// camera is on the body.
		Assert.False(back);
		Assert.Equal(Player.FORM_HUMAN, Player.activeForm);
		Assert.Same(Player.humanFormObject, MyCamera.objectToFollow);
	}
}
