/*
 * Drives the game's logger, localizer, music managers, fading menu music, pause and death
 * handling, and in-game entry boxes. It reaches them by loading scenes and pressing keys through
 * World, then checks the shared log text, PlayerPrefs values and component state. Helpers build a
 * MusicManager with two looping stems, a GameLocalizer for a saved language, and a NewEntryBox.
 * Each is assembled inside Host.Build so its Awake sees the fields already set, and a later wait
 * lets Start run. The symbol is defined for this file only, so any call here to a method marked
 * Conditional on it is kept.
 */
#define VALLARIX_LOGGER_ACTIVE
// Logging, localization, music, pause screens and death, through the game's own classes.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class SystemsTests {
	/// <summary>
	/// Reads the whole World log on every access, so each assert sees everything logged so far,
	/// earlier scenes included.
	/// </summary>
	static string Log { get { return World.Log.ToString(); } }

	// A manager with two looping stems at volume 0.8, as a scene holds one.
	static MusicManager Music(GameArea area, params bool[] respawn) {
		MusicManager mm = null;
		// Fields are set inside the build so the manager's Awake already has its stems and
		// arrangement. The respawn flags give one entry per stem; the death test passes (false,
		// true).
		Host.Build(() => {
			GameObject go = new GameObject("Music");
			// Both sources are children of the manager's object, so destroying that object takes
			// the stems with it.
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
		// playOnAwake is off so a stem stays silent until the manager starts it. The death test
		// expects stem 1 back at this 0.8 volume.
		a.clip = new AudioClip("loop", 10); a.loop = true; a.playOnAwake = false; a.volume = 0.8f;
		return a;
	}

	/// <summary>
	/// A stem that is still fading out is playing, so it counts as on here.
	/// </summary>
	static bool On(MusicManager mm, int stem) { return mm.stems[stem].audioSource.isPlaying; }

	// A GameLocalizer made as a scene makes it, for the language saved in PlayerPrefs.
	static void Localizer(string language, params TextAsset[] tables) {
		// The language is stored before the build because the new localizer reads it while it is
		// being made.
		PlayerPrefs.SetString("Language", language);
		Host.Build(() => new GameObject("loc").AddComponent<GameLocalizer>().languages = tables);
	}

	[Fact]
	public void ConsoleLoggingWritesOnlyMessagesAtOrAboveItsSeverity() {
		World.Start("Preload");
		// Starting Preload has already logged its scene load at Information, stamped hh:mm:ss.
		Assert.Matches(@"\[\d\d:\d\d:\d\d\]\[Information\]: === scene Preload", Log);
		// File logging is switched off first so the messages below can reach only the console.
		VallarixLogger.StartFileLogging(LogLevels.Disabled, null);
		// With a Warning threshold, Error and Warning pass and Information is dropped.
		VallarixLogger.StartConsoleLogging(LogLevels.Warning);
		VallarixLogger.Log(LogLevels.Error, "broken");
		VallarixLogger.Log(LogLevels.Warning, "odd");
		VallarixLogger.Log(LogLevels.Information, "fine");
		// Console errors get an "Error: " prefix ahead of the formatted line, and warnings a
		// "Warning: " one.
		Assert.Matches(@"Error: \[\d\d:\d\d:\d\d\]\[Error\]: broken", Log);
		Assert.Contains("Warning: [", Log);
		Assert.Contains("[Warning]: odd", Log);
		Assert.DoesNotContain("fine", Log);
	}

	[Fact]
	public void FileLoggingAppendsFormattedLinesAtItsLevelOnly() {
		World.Start("Preload");
		// A fresh Guid in the name keeps every run's file apart from the files of earlier runs.
		string file = Path.Combine(Path.GetTempPath(), "h_sys_" + Guid.NewGuid() + ".log");
		// The console is off, so the error below can only reach the file, which the last assert
		// checks.
		VallarixLogger.StartConsoleLogging(LogLevels.Disabled);
		VallarixLogger.StartFileLogging(LogLevels.Information, file);
		// Arguments are filled in before writing: "door {0} of {1}" with 2 and "house" becomes
		// "door 2 of house".
		VallarixLogger.Log(LogLevels.Information, "door {0} of {1}", 2, "house");
		VallarixLogger.Log(LogLevels.Debug, "step");
		VallarixLogger.Log(LogLevels.Error, "lost");
		// The file is released before reading. Debug sits below Information, so only two lines
		// were written.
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
		// Preload has already loaded the English table.
		Assert.Contains(":GAME Loading language...WW_en_game", Log);
		Assert.Equal("An old sign. The words have worn away.", GameLocalizer.GetText("INSPECT_SIGN"));
		// No Spanish table is found, so every lookup returns its key, and GameLanguage is never
		// written.
		Localizer("Spanish");
		Assert.Contains("wasn't found. 'WW_sp_game'", Log);
		Assert.Equal("INSPECT_SIGN", GameLocalizer.GetText("INSPECT_SIGN"));
		Assert.False(PlayerPrefs.HasKey("GameLanguage"));
		// Building an English localizer again restores the text and stores the table's name under
		// GameLanguage.
		Localizer("English");
		Assert.Equal("An old sign. The words have worn away.", GameLocalizer.GetText("INSPECT_SIGN"));
		Assert.Equal("WW_en_game", PlayerPrefs.GetString("GameLanguage"));
	}

	[Fact]
	public void TableInTheLanguagesListWinsAndUnknownKeysComeBackUnchanged() {
		World.Start("Preload");
		// The German table is listed first yet loses, because tables are picked by name for the
		// saved language.
		TextAsset fr = new TextAsset("INSPECT_SIGN = Un vieux panneau.") { name = "WW_fr_game" };
		Localizer("French", new TextAsset("INSPECT_SIGN = wrong") { name = "WW_de_game" }, fr);
		Assert.Equal("Un vieux panneau.", GameLocalizer.GetText("INSPECT_SIGN"));
		// An empty key gives back empty. An unknown key is returned as is and logged as a warning
		// that names the current table.
		Assert.Equal("", GameLocalizer.GetText(""));
		Assert.Equal("NO_SUCH_KEY", GameLocalizer.GetText("NO_SUCH_KEY"));
		Assert.Contains("Warning: GameLocalization key not found: 'NO_SUCH_KEY' [WW_fr_game]", Log);
		Localizer("English");
	}

	// The screen messages' text (Program.cs) takes its font and scale from the saved language as each
	// message appears: the sign at 4.5 in the first scene shows one.
	[Fact]
	public void TextLocalizerSetsTheShownMessagesFontByTheSavedLanguage() {
		World.Play();
		// 2.25 s of walking reaches the sign at 4.5, which works out to 2 units a second.
		World.Press("right", 2.25f);
		World.Press("O");
		tk2dTextMesh mesh = Object.FindObjectOfType<TextLocalizer>().GetComponent<tk2dTextMesh>();
		Assert.Equal("NormalFont 1.3", mesh.font.name + " " + mesh.scale.x);
		// The font is chosen when a message appears, so the sign is inspected again after the
		// wait.
		PlayerPrefs.SetString("Language", "Chinese");
		World.Wait(3);
		World.Press("O");
		mesh = Object.FindObjectOfType<TextLocalizer>().GetComponent<tk2dTextMesh>();
		Assert.Equal("ChineseFont 1.2", mesh.font.name + " " + mesh.scale.x);
	}

	/// <summary>
	/// The tag lookup runs on each call, so after a scene load it finds the new scene's manager.
	/// </summary>
	static MusicManager Playing() { return GameObject.FindWithTag("MusicManager").GetComponent<MusicManager>(); }

	/// <summary>
	/// Formats stem 0 then stem 1, e.g. "True False".
	/// </summary>
	static string Stems() { return On(Playing(), 0) + " " + On(Playing(), 1); }

	// room_systems plays the mansion's music: the first scene's manager dies and its first stem fades
	// in; back in the house, the mansion's manager fades out fast and dies.
	[Fact]
	public void MusicOfAnotherAreaTakesOverAndFadesItsFirstStemIn() {
		World.Play();
		GameObject old = GameObject.FindWithTag("MusicManager");
		Application.LoadLevel("room_systems");
		World.Wait(0.6f);
		Assert.False(old);
		MusicManager mm = Playing();
		// 0.6 s after the load, stem 0 is partway through its fade-in. One second later it is at
		// 0.8 and settled in Chill.
		Assert.InRange(mm.stems[0].audioSource.volume, 0.2f, 0.6f);
		World.Wait(1);
		Assert.Equal(0.8f, mm.stems[0].audioSource.volume, 1);
		Assert.Equal(Stem.FadeState.Chill, mm.stems[0].fadeState);
		Assert.False(On(mm, 1));
		Application.LoadLevel("ch0_over2_house");
		World.Wait(0.02f);
		// Leaving renames the mansion's manager while it still plays, and half a second later it
		// is destroyed.
		Assert.Equal("OldMusicManager", mm.name);
		Assert.True(mm && On(mm, 0));
		World.Wait(0.5f);
		Assert.False(mm);
	}

	// room_systems' trigger at 1.5 (Reversable) brings the second stem in; walking in again takes it out.
	[Fact]
	public void WalkingIntoAMusicTriggerFadesAStemInAndWalkingInAgainFadesItOut() {
		World.Play();
		Application.LoadLevel("room_systems");
		World.Wait(2);
		// 0.75 s at 2 units a second lands on the trigger at 1.5.
		World.Press("right", 0.75f);
		Assert.Equal("True True", Stems());
		// Stepping off and walking back on counts as a second entry, which fades the second stem
		// out.
		World.Press("right", 0.5f);
		World.Press("left", 1);
		World.Wait(3);
		Assert.Equal("True False", Stems());
	}

	// room_puzzles' approach at 3.25 (OneTimeUse), while the pulley is off, swaps the first stem for
	// the second; walking in again changes nothing.
	[Fact]
	public void TheApproachToThePulleySwapsTheStemsOnce() {
		World.Enter("room_puzzles");
		World.Press("right", 1.6f);
		World.Wait(3);
		Assert.Equal("False True", Stems());
		// Leaving and coming back shows that a OneTimeUse trigger ignores a second entry.
		World.Press("left", 1);
		World.Press("right", 1);
		World.Wait(3);
		Assert.Equal("False True", Stems());
	}

	// room_systems' Marcus trigger at 6 (SpecificArrangementReversable), while the pendant lies at 4.5,
	// takes the first stem out; walking in again, after the trigger at 1.5 took the second out, brings
	// back both stems as they were.
	[Fact]
	public void MarcusMusicActsWhileThePendantLiesAndReentryRestoresTheArrangement() {
		World.Play();
		Application.LoadLevel("room_systems");
		World.Wait(2);
		// 3 s reaches Marcus's trigger at 6, which takes the first stem out.
		World.Press("right", 3);
		World.Wait(3);
		Assert.Equal("False True", Stems());
		// Walking back to 0.5 crosses the trigger at 1.5, which takes the second stem out.
		World.Press("left", 2.75f);
		World.Wait(3);
		Assert.Equal("False False", Stems());
		World.Press("right", 2.75f);
		World.Wait(3);
		Assert.Equal("True True", Stems());
	}

	// The mistakes: walking up to the pulley once it is pulled, and into Marcus's corner with the pendant
	// taken, leave the first stem playing.
	[Fact]
	public void MusicTriggerSubclassesChangeNothingWhileTheirGateIsClosed() {
		World.Enter("room_puzzles");
		// As the ghost, the player pulls the pulley and returns to human form, so the approach is
		// walked with the pulley already pulled.
		World.Press("ghost");
		World.Press("right", 2.5f);
		World.Press("O");
		World.Press("up", 1);
		World.Wait(9);
		World.Press("ghost");
		World.Wait(3);
		World.Press("right", 1.6f);
		World.Wait(3);
		Assert.Equal("True True", Stems());
		Application.LoadLevel("room_systems");
		World.Wait(2);
		World.Press("right", 2.25f);
		// Taking the pendant at 4.5 closes the gate before the walk on to Marcus's corner.
		Assert.Contains("inventory: PENDANT", World.Press("O"));
		World.Press("right", 0.75f);
		World.Wait(3);
		Assert.Equal("True True", Stems());
	}

	// The menu's music (Game plays its clip) fades when O starts a new game, across the load, and dies.
	[Fact]
	public void FancyAudioSourceFadesOutInGameTimeAcrossASceneLoadThenDies() {
		World.Start("Preload");
		World.Wait(0.5f);
		AudioSource a = Object.FindObjectOfType<FancyAudioSource>().audioSource;
		Assert.True(a.isPlaying);
		// O on the menu loads Intro. The source lives through the load and is already fading,
		// between 0.6 and 0.8.
		World.Press("O");
		Assert.Equal("Intro", Application.loadedLevelName);
		Assert.True(a.isPlaying);
		Assert.InRange(a.volume, 0.6f, 0.8f);
		World.Wait(1.6f);
		// Within 1.6 s of game time the source is destroyed and logs its kill message.
		Assert.False(a);
		Assert.Contains("MenuMusic killed by fancy audio source", Log);
	}

	[Fact]
	public void DeathFadesTheMusicOutAndTheReloadRestartsTheRespawnArrangement() {
		World.Play();
		// The scene's own manager is removed so the one built below is the only manager carrying
		// the tag.
		Object.Destroy(GameObject.FindWithTag("MusicManager"));
		World.Wait(0.1f);
		MusicManager mm = Music(GameArea.Overworld, false, true);
		World.Wait(2);
		// die is a coroutine, so it has to run on a live Player component.
		Player.humanFormObject.GetComponent<Player>().StartCoroutine(Player.die());
		World.Wait(0.3f);
		// 0.3 s into dying, stem 0 has already stopped.
		Assert.False(On(mm, 0));
		World.Wait(3);
		Assert.True(mm);
		// The reload keeps the same manager object and restarts the respawn arrangement: stem 0
		// stays off and stem 1 plays.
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
		// While dying, A opens nothing: pauseNow returns false and no screen is set.
		Assert.False(Player.pauseNow());
		Assert.Equal("", LevelLoader.Current.openScreen);
		World.Wait(3);
		Assert.Contains(":PLAYER PLAYER DIED, reloading scene", Log);
		// The scene's name appears twice, once for the first play and once for the reload.
		Assert.Equal(2, Log.Split("=== scene ch0_over2\n").Length - 1);
		Assert.False(Player.isDead);
		Assert.InRange(Player.activeFormObject.transform.position.x, -0.1f, 0.1f);
	}

	[Fact]
	public void PauseKeepsMovesAndButtonsFromThePlayerUntilAClosesIt() {
		World.Play();
		World.Press("right", 0.75f);
		float x = Player.activeFormObject.transform.position.x;
		// While paused, the move and O are both ignored: the inventory stays empty and x does not
		// change.
		World.Press("A");
		World.Press("right");
		Assert.Contains("inventory:  |", World.Press("O"));
		Assert.Equal(x, Player.activeFormObject.transform.position.x);
		World.Press("A");
		// Once A closes the pause, the same O picks up the candle.
		Assert.Contains("inventory: CANDLE", World.Press("O"));
	}

	[Fact]
	public void AOnTheNewNoteBoxOpensTheNotes() {
		World.Enter("room_systems");
		World.Press("right", 1.5f);
		Assert.Contains("notes: ,7,", World.Press("O"));
		World.Wait(1);
		// A pressed while the new note box is still showing opens the notes screen.
		World.Press("A");
		Assert.Equal(LevelLoader.SCREEN_NOTES, LevelLoader.Current.openScreen);
	}

	// The pendant (no pickup sound) given the room's note: its window opens 2.5 s after the pickup.
	[Fact]
	public void ItemWithANoteSavesItAfterThePickup() {
		World.Enter("room_systems");
		ItemPickup pendant = Object.FindObjectOfType<ItemPickup>();
		pendant.noteIDWhenPickedUp = 7;
		// The pendant borrows the note trigger's box prefab so its pickup can show a new-note box.
		pendant.linkToNewEntryPrefab = Object.FindObjectOfType<TriggerNote>().linkToNewEntryPrefab;
		World.Press("right", 2.25f);
		// Right after the pickup the note is not saved yet; 3 s later it is.
		Assert.EndsWith("inventory: PENDANT | notes: ", World.Press("O"));
		Assert.EndsWith("notes: ,7,", World.Wait(3));
	}

	static NewEntryBox Box(string type) {
		NewEntryBox box = null;
		Host.Build(() => {
			GameObject go = new GameObject("entry");
			// The sound and the collider are on the box's object, the collider giving the tap
			// something to hit.
			go.AddComponent<AudioSource>().clip = new AudioClip("pop", 0.3f);
			go.AddComponent<BoxCollider>();
			box = go.AddComponent<NewEntryBox>();
			box.entryMesh = go.AddComponent<tk2dTextMesh>();
			box.actionMesh = new GameObject("action").AddComponent<tk2dTextMesh>();
			box.typeOfEntry = type;
		});
		// The wait lets Start run and fill both texts.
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
		// A press and release at the box's screen point makes one tap.
		Input.SetMouse(at, true);
		World.Wait(0.1f);
		Input.SetMouse(at, false);
		World.Wait(1);
		Assert.Equal(LevelLoader.SCREEN_DIARY, LevelLoader.Current.openScreen);
		// Opening the diary destroys the box; the A afterwards closes the diary.
		Assert.False(box);
		World.Press("A");
	}

	[Fact]
	public void UnreadNoteBoxClosesAfterFiveSecondsWithoutOpeningAScreen() {
		World.Play();
		NewEntryBox box = Box(NewEntryBox.ENTRY_NOTE);
		Assert.Equal("New note ^2A^0", box.entryMesh.text);
		World.Wait(3.5f);
		// Still shown at 3.5 s and gone by 5 s, with no screen opened.
		Assert.True(box);
		World.Wait(1.5f);
		Assert.False(box);
		Assert.Equal("", LevelLoader.Current.openScreen);
		Assert.Contains(":INGAMEUI Closing note box..", Log);
	}
}
