/*
 * The host's part for the room "room_systems" (reached through its door in the house): the objects
 * that music changes and the note and menu screens need, made with the game's own classes and their
 * fields set as a scene sets them. Along the floor: a music trigger at 1.5 that brings in the second
 * stem (walking in again takes it out) and a note at 3 whose new-entry box opens the notes screen.
 * State() adds the playing stems.
 */
using UnityEngine;

public static class SystemsRoom {
	static MusicManager mm;

	public static void Build() {
		// The scene's music: two looping stems, the first one playing as the room starts.
		mm = Program.Music;
		mm.myGameArea = GameArea.Mansion;
		foreach (AudioSource a in mm.stemAudioSources) { a.clip = new AudioClip("stem", 10); a.loop = true; a.volume = 0.8f; a.playOnAwake = false; }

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
	}

	internal static string State() {
		string s = " | stems playing:";
		if (mm && mm.stems != null) foreach (Stem stem in mm.stems)
			s += stem.audioSource && stem.audioSource.isPlaying ? " on" : " off";
		return s;
	}
}
