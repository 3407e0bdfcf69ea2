/*
 * The host's part for the room "room_systems" (reached through its door in the house): the objects
 * that music changes and the note and menu screens need, made with the game's own classes and their
 * fields set as a scene sets them. Along the floor: a music trigger at 1.5 that brings in the second
 * stem (walking in again takes it out), a note at 3 whose new-entry box opens the notes screen, a
 * pendant at 4.5 (save id 260) and Marcus's music trigger at 6, which acts only while the pendant lies there.
 * It rains here (none of these needs the ghost): the scene's rain manager starts the drops, the
 * lightning and the rain sound, and forbids leaving the body. State() adds the stems and the rain.
 */
using UnityEngine;

public static class SystemsRoom {
	static WW_rain rain;

	// The scene's music: two looping stems of the mansion, the first one playing as the room starts.
	internal static void MansionMusic() {
		Program.Music.myGameArea = GameArea.Mansion;
		foreach (AudioSource a in Program.Music.stemAudioSources) { a.clip = new AudioClip("stem", 10); a.loop = true; a.volume = 0.8f; a.playOnAwake = false; }
	}

	public static void Build() {
		MansionMusic();

		GameObject m = Program.Make("musicTrigger", 1.5f, -1);
		m.transform.localScale = new Vector3(0.6f, 0.6f, 1);
		TriggerMusicChange music = m.AddComponent<TriggerMusicChange>();
		music.stemsToChange = new[] { 1 }; music.changesToMakeToStems = new[] { true };
		music.retriggerBehavior = TriggerMusicChange.MusicTriggerType.Reversable;

		// The note: read with O, it shows a new-entry box; A on the box opens the notes screen.
		GameObject entry = new GameObject("NewEntryBox");
		entry.AddComponent<AudioSource>().clip = new AudioClip("pop", 0.3f);
		entry.AddComponent<BoxCollider>();
		NewEntryBox box = entry.AddComponent<NewEntryBox>();
		box.entryMesh = entry.AddComponent<tk2dTextMesh>();
		box.actionMesh = Program.Text("action", entry);
		GameObject n = Program.Make("note", 3, -1);
		n.transform.localScale = new Vector3(0.6f, 0.6f, 1);
		TriggerNote note = n.AddComponent<TriggerNote>();
		note.noteID = 7; note.linkToNewEntryPrefab = Host.MakePrefab(entry);

		// The rain: drops, a light that flashes with thunder, a looping rain sound; the manager starts them.
		GameObject r = Program.Make("rain", 0, 2);
		rain = Program.Add<WW_rain>(r);
		rain.l = Program.Add<Light>(r);
		rain.l.enabled = false;
		rain.rainParticle = Program.Add<ParticleSystem>(r);
		rain.rainParticle.playOnAwake = false;
		rain.lightingAudioSource = Program.Audio(r, "thunder");
		rain.Thunder = new[] { new AudioClip("thunder0", 3), new AudioClip("thunder1", 3) };
		rain.offMin = 5; rain.offMax = 10;
		rain.rainAudioSource = Program.Audio(r, "rainSound");
		rain.rainAudioSource.playOnAwake = false;
		rain.rainAudioSource.clip = new AudioClip("rain", 10); rain.rainAudioSource.loop = true;
		Program.Add<WW_Manage_rain>(Program.Make("rainManager", 0, 0)).rain = rain;

		// Marcus's corner: a pendant lies at 4.5; while it lies there (its sprite active), walking in at 6
		// takes the first stem out, and walking in again puts back the stems as they were before.
		ItemPickup pendant = Program.Item("pendant", 4.5f, ItemPickup.itemType.PENDANT, 260);
		GameObject c = Program.Make("marcusMusic", 6, -1);
		c.transform.localScale = new Vector3(0.6f, 0.6f, 1);
		TriggerMusicChange_MarcusRoom marcus = c.AddComponent<TriggerMusicChange_MarcusRoom>();
		marcus.keyObject = pendant.linkToAnimation;
		marcus.stemsToChange = new[] { 0 }; marcus.changesToMakeToStems = new[] { false };
		marcus.retriggerBehavior = TriggerMusicChange.MusicTriggerType.SpecificArrangementReversable;
	}

	// The stems of the music manager that plays (the tagged one).
	internal static string Stems() {
		string s = " | stems playing:";
		GameObject go = GameObject.FindWithTag("MusicManager");
		if (go) foreach (Stem stem in go.GetComponent<MusicManager>().stems)
			s += stem.audioSource && stem.audioSource.isPlaying ? " on" : " off";
		return s;
	}

	internal static string State() {
		string s = Stems();
		if (rain && rain.rainParticle.isPlaying) s += " | rain" + (rain.l.enabled ? " lightning" : "") + (rain.lightingAudioSource.isPlaying ? " thunder" : "") + (rain.rainAudioSource.isPlaying ? " sound" : "");
		return s;
	}
}
