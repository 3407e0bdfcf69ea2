#define VALLARIX_LOGGER_ACTIVE
// Logging, localization, music, pause screens and death, through the game's own classes.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class SystemsTests {
	static string Log { get { return World.Log.ToString(); } }

	// A manager with two looping stems at volume 0.8, as a scene holds one.
	static MusicManager Music(GameArea area, params bool[] respawn) {
		MusicManager mm = null;
		Host.Build(() => {
			GameObject go = new GameObject("Music");
			AudioSource[] s = { Looping(go), Looping(go) };
			mm = go.AddComponent<MusicManager>();
			mm.myGameArea = area; mm.stemAudioSources = s; mm.stems = new[] { new Stem(), new Stem() };
			mm.respawnArrangement = respawn;
		});
		return mm;
	}

	static AudioSource Looping(GameObject parent) {
		GameObject go = new GameObject("stem");
		go.transform.parent = parent.transform;
		AudioSource a = go.AddComponent<AudioSource>();
		a.clip = new AudioClip("loop", 10); a.loop = true; a.playOnAwake = false; a.volume = 0.8f;
		return a;
	}

	static bool On(MusicManager mm, int stem) { return mm.stems[stem].audioSource.isPlaying; }

	static T Trigger<T>(float x, int[] stems, bool[] changes) where T : TriggerMusicChange {
		GameObject go = new GameObject("music");
		go.transform.position = new Vector3(x, -1, 0);
		go.transform.localScale = new Vector3(0.6f, 0.6f, 1);
		T t = go.AddComponent<T>();
		t.stemsToChange = stems; t.changesToMakeToStems = changes;
		t.disableTriggersWhenActivated = new TriggerBasic[0];
		return t;
	}

	// A GameLocalizer made as a scene makes it, for the language saved in PlayerPrefs.
	static void Localizer(string language, params TextAsset[] tables) {
		PlayerPrefs.SetString("Language", language);
		Host.Build(() => new GameObject("loc").AddComponent<GameLocalizer>().languages = tables);
	}

	[Fact]
	public void ConsoleLoggingWritesOnlyMessagesAtOrAboveItsSeverity() {
		World.Start("Preload");
		Assert.Matches(@"\[\d\d:\d\d:\d\d\]\[Information\]: === scene Preload", Log);
		VallarixLogger.StartFileLogging(LogLevels.Disabled, null);
		VallarixLogger.StartConsoleLogging(LogLevels.Warning);
		VallarixLogger.Log(LogLevels.Error, "broken");
		VallarixLogger.Log(LogLevels.Warning, "odd");
		VallarixLogger.Log(LogLevels.Information, "fine");
		Assert.Matches(@"Error: \[\d\d:\d\d:\d\d\]\[Error\]: broken", Log);
		Assert.Contains("Warning: [", Log);
		Assert.Contains("[Warning]: odd", Log);
		Assert.DoesNotContain("fine", Log);
	}

	[Fact]
	public void FileLoggingAppendsFormattedLinesAtItsLevelOnly() {
		World.Start("Preload");
		string file = Path.Combine(Path.GetTempPath(), "h_sys_" + Guid.NewGuid() + ".log");
		VallarixLogger.StartConsoleLogging(LogLevels.Disabled);
		VallarixLogger.StartFileLogging(LogLevels.Information, file);
		VallarixLogger.Log(LogLevels.Information, "door {0} of {1}", 2, "house");
		VallarixLogger.Log(LogLevels.Debug, "step");
		VallarixLogger.Log(LogLevels.Error, "lost");
		VallarixLogger.StartFileLogging(LogLevels.Disabled, null);
		string[] lines = File.ReadAllLines(file);
		File.Delete(file);
		Assert.Equal(2, lines.Length);
		Assert.EndsWith("[Information]: door 2 of house", lines[0]);
		Assert.EndsWith("[Error]: lost", lines[1]);
		Assert.DoesNotContain("lost", Log);
	}

	[Fact]
	public void MissingLanguageTableShowsKeysAndSwitchingBackRestoresTheText() {
		World.Start("Preload");
		Assert.Contains(":GAME Loading language...WW_en_game", Log);
		Assert.Equal("An old sign. The words have worn away.", GameLocalizer.GetText("INSPECT_SIGN"));
		Localizer("Spanish");
		Assert.Contains("wasn't found. 'WW_sp_game'", Log);
		Assert.Equal("INSPECT_SIGN", GameLocalizer.GetText("INSPECT_SIGN"));
		Assert.False(PlayerPrefs.HasKey("GameLanguage"));
		Localizer("English");
		Assert.Equal("An old sign. The words have worn away.", GameLocalizer.GetText("INSPECT_SIGN"));
		Assert.Equal("WW_en_game", PlayerPrefs.GetString("GameLanguage"));
	}

	[Fact]
	public void TableInTheLanguagesListWinsAndUnknownKeysComeBackUnchanged() {
		World.Start("Preload");
		TextAsset fr = new TextAsset("INSPECT_SIGN = Un vieux panneau.") { name = "WW_fr_game" };
		Localizer("French", new TextAsset("INSPECT_SIGN = wrong") { name = "WW_de_game" }, fr);
		Assert.Equal("Un vieux panneau.", GameLocalizer.GetText("INSPECT_SIGN"));
		Assert.Equal("", GameLocalizer.GetText(""));
		Assert.Equal("NO_SUCH_KEY", GameLocalizer.GetText("NO_SUCH_KEY"));
		Assert.Contains("Warning: GameLocalization key not found: 'NO_SUCH_KEY' [WW_fr_game]", Log);
		Localizer("English");
	}

	[Fact]
	public void TextLocalizerPicksTheChineseFontOnlyForChinese() {
		World.Start("Preload");
		tk2dFontData chinese = new tk2dFontData(), normal = new tk2dFontData();
		foreach (string language in new[] { "Chinese", "Spanish" }) {
			PlayerPrefs.SetString("Language", language);
			tk2dTextMesh mesh = null;
			Host.Build(() => {
				GameObject go = new GameObject("text");
				mesh = go.AddComponent<tk2dTextMesh>();
				TextLocalizer l = go.AddComponent<TextLocalizer>();
				l.ChineseFont = chinese; l.NormalFont = normal;
			});
			bool zh = language == "Chinese";
			Assert.Same(zh ? chinese : normal, mesh.font);
			Assert.Equal(zh ? 1.2f : 1.3f, mesh.scale.x);
		}
	}

	[Fact]
	public void MusicOfAnotherAreaTakesOverAndFadesItsFirstStemIn() {
		World.Play();
		Object.Destroy(GameObject.FindWithTag("MusicManager"));
		World.Wait(0.1f);
		MusicManager old = Music(GameArea.Overworld, true, false);
		World.Wait(2);
		MusicManager mm = Music(GameArea.Mansion, true, false);
		Assert.Equal("OldMusicManager", old.name);
		World.Wait(0.6f);
		Assert.False(old);
		Assert.InRange(mm.stems[0].audioSource.volume, 0.2f, 0.6f);
		World.Wait(1);
		Assert.Equal(0.8f, mm.stems[0].audioSource.volume, 1);
		Assert.Equal(Stem.FadeState.Chill, mm.stems[0].fadeState);
		Assert.False(On(mm, 1));
		Assert.Same(mm.gameObject, GameObject.FindWithTag("MusicManager"));
	}

	[Fact]
	public void WalkingIntoAMusicTriggerFadesAStemInAndWalkingInAgainFadesItOut() {
		World.Play();
		MusicManager mm = Music(GameArea.Mansion, true, false);
		TriggerMusicChange t = Trigger<TriggerMusicChange>(0.7f, new[] { 1 }, new[] { true });
		t.retriggerBehavior = TriggerMusicChange.MusicTriggerType.Reversable;
		World.Press("right", 0.35f);
		Assert.True(t.triggerEntered);
		Assert.True(On(mm, 1));
		World.Press("right", 0.25f);
		Assert.False(t.triggerEntered);
		World.Press("left", 0.75f);
		Assert.True(t.triggerEntered);
		World.Wait(2.5f);
		Assert.False(On(mm, 1));
		Assert.True(On(mm, 0));
	}

	// Leaves the trigger if inside, enters it again and lets the fades run out.
	static bool Enter(TriggerMusicChange t) {
		t.triggerExit();
		bool entered = t.triggerEnter();
		World.Wait(3);
		return entered;
	}

	[Fact]
	public void ReentryUndoesOnlyWhatTheRetriggerBehaviorSays() {
		World.Play();
		MusicManager mm = Music(GameArea.Mansion, true, false);
		var R = TriggerMusicChange.MusicTriggerType.Reversable;
		var S = TriggerMusicChange.MusicTriggerType.SpecificArrangementReversable;
		var kinds = new[] { R, S, TriggerMusicChange.MusicTriggerType.OneTimeUse };
		bool[][] changes = { new[] { true, true }, new[] { false, true }, new[] { true, true } };
		// stem 0 / stem 1 playing after the first and the second entry.
		string[] expected = { "True True", "True False", "False True", "True False", "True True", "True True" };
		for (int k = 0; k < 3; k++) {
			TriggerMusicChange t = Trigger<TriggerMusicChange>(50, new[] { 0, 1 }, changes[k]);
			t.retriggerBehavior = kinds[k];
			World.Wait(0.1f);
			Enter(t);
			Assert.Equal(expected[2 * k], On(mm, 0) + " " + On(mm, 1));
			Enter(t);
			Assert.Equal(expected[2 * k + 1], On(mm, 0) + " " + On(mm, 1));
		}
	}

	[Fact]
	public void MusicTriggerSubclassesChangeNothingWhileTheirGateIsClosed() {
		World.Play();
		MusicManager mm = Music(GameArea.Mansion, true, false);
		GameObject off = new GameObject("gate");
		off.SetActive(false);
		TriggerSwitch sw = off.AddComponent<TriggerSwitch>();
		sw.switchState = true;
		var puzzle = Trigger<TriggerMusicChange_ApproachSwitchPuzzle>(50, new[] { 1 }, new[] { true });
		var room = Trigger<TriggerMusicChange_MarcusRoom>(50, new[] { 1 }, new[] { false });
		puzzle.triggerLink = sw; room.keyObject = off;
		World.Wait(0.1f);
		Assert.False(Enter(puzzle));
		Assert.False(On(mm, 1));
		sw.switchState = false;
		Assert.True(Enter(puzzle));
		Assert.True(On(mm, 1));
		Assert.False(Enter(room));
		Assert.True(On(mm, 1));
		off.SetActive(true);
		Assert.True(Enter(room));
		Assert.False(On(mm, 1));
	}

	[Fact]
	public void FancyAudioSourceFadesOutInGameTimeAcrossASceneLoadThenDies() {
		World.Play();
		AudioSource a = null;
		Host.Build(() => {
			GameObject go = new GameObject("ambience");
			a = go.AddComponent<AudioSource>();
			a.clip = new AudioClip("wind", 10); a.loop = true;
			go.AddComponent<FancyAudioSource>().audioSource = a;
		});
		World.Wait(0.1f);
		a.GetComponent<FancyAudioSource>().StartFadeDown(true);
		World.Wait(1);
		Assert.InRange(a.volume, 0.4f, 0.6f);
		Application.LoadLevel("ch0_over2");
		World.Wait(0.5f);
		Assert.True(a && a.isPlaying);
		World.Wait(1);
		Assert.False(a);
		Assert.Contains("ambience killed by fancy audio source", Log);
	}

	[Fact]
	public void DeathFadesTheMusicOutAndTheReloadRestartsTheRespawnArrangement() {
		World.Play();
		Object.Destroy(GameObject.FindWithTag("MusicManager"));
		World.Wait(0.1f);
		MusicManager mm = Music(GameArea.Overworld, false, true);
		World.Wait(2);
		Player.humanFormObject.GetComponent<Player>().StartCoroutine(Player.die());
		World.Wait(0.3f);
		Assert.False(On(mm, 0));
		World.Wait(3);
		Assert.True(mm);
		Assert.Same(mm.gameObject, GameObject.FindWithTag("MusicManager"));
		Assert.False(On(mm, 0));
		Assert.True(On(mm, 1));
		Assert.Equal(0.8f, mm.stems[1].audioSource.volume);
		Assert.True(mm.respawnArrangement[0]);
	}

	[Fact]
	public void DeathRefusesThePauseAndReloadsTheScene() {
		World.Play();
		World.Press("right", 0.35f);
		Player.humanFormObject.GetComponent<Player>().StartCoroutine(Player.die());
		World.Press("A");
		Assert.False(Player.pauseNow());
		Assert.Equal("", LevelLoader.Current.openScreen);
		World.Wait(3);
		Assert.Contains(":PLAYER PLAYER DIED, reloading scene", Log);
		Assert.Equal(2, Log.Split("=== scene ch0_over2\n").Length - 1);
		Assert.False(Player.isDead);
		Assert.InRange(Player.activeFormObject.transform.position.x, -0.1f, 0.1f);
	}

	[Fact]
	public void PauseKeepsMovesAndButtonsFromThePlayerUntilAClosesIt() {
		World.Play();
		World.Press("right", 0.75f);
		float x = Player.activeFormObject.transform.position.x;
		World.Press("A");
		World.Press("right");
		Assert.Contains("inventory:  |", World.Press("O"));
		Assert.Equal(x, Player.activeFormObject.transform.position.x);
		World.Press("A");
		Assert.Contains("inventory: CANDLE", World.Press("O"));
	}

	[Fact]
	public void AOnTheNewNoteBoxOpensTheNotes() {
		World.Play();
		Application.LoadLevel("room_systems");
		World.Wait(3);
		World.Press("right", 1.5f);
		Assert.Contains("notes: ,7,", World.Press("O"));
		World.Wait(1);
		World.Press("A");
		Assert.Equal(LevelLoader.SCREEN_NOTES, LevelLoader.Current.openScreen);
	}

	static NewEntryBox Box(string type) {
		NewEntryBox box = null;
		Host.Build(() => {
			GameObject go = new GameObject("entry");
			go.AddComponent<AudioSource>().clip = new AudioClip("pop", 0.3f);
			go.AddComponent<BoxCollider>();
			box = go.AddComponent<NewEntryBox>();
			box.entryMesh = go.AddComponent<tk2dTextMesh>();
			box.actionMesh = new GameObject("action").AddComponent<tk2dTextMesh>();
			box.typeOfEntry = type;
		});
		World.Wait(1);
		return box;
	}

	[Fact]
	public void TappingTheNewDiaryEntryBoxOpensTheDiary() {
		World.Play();
		NewEntryBox box = Box(NewEntryBox.ENTRY_DIARY);
		Assert.Equal("New diary entry", box.entryMesh.text);
		Assert.Equal("Read it ^2A^0", box.actionMesh.text);
		Vector3 at = MyCamera.mainCam.WorldToScreenPoint(box.transform.position);
		Input.SetMouse(at, true);
		World.Wait(0.1f);
		Input.SetMouse(at, false);
		World.Wait(1);
		Assert.Equal(LevelLoader.SCREEN_DIARY, LevelLoader.Current.openScreen);
		Assert.False(box);
		World.Press("A");
	}

	[Fact]
	public void UnreadNoteBoxClosesAfterFiveSecondsWithoutOpeningAScreen() {
		World.Play();
		NewEntryBox box = Box(NewEntryBox.ENTRY_NOTE);
		Assert.Equal("New note ^2A^0", box.entryMesh.text);
		World.Wait(3.5f);
		Assert.True(box);
		World.Wait(1.5f);
		Assert.False(box);
		Assert.Equal("", LevelLoader.Current.openScreen);
		Assert.Contains(":INGAMEUI Closing note box..", Log);
	}
}
