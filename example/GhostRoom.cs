/*
 * The host's part for the room "room_ghost" (reached through its door in the house): the objects that
 * possession, the amulet and the ambient scripts need, made with the game's own classes and their fields set as a scene sets them.
 * Along the floor: the amulet's trigger at 1.5, the tunnel that shows its creature at 3, a wall crack
 * for the ghost at 4.5, a ghost at 6 that walks along its Animation and talks (save id 520), a boo
 * at 7.5; scare sounds over the whole room, and a
 * whisp flash that follows the camera until its clip ends. State() adds what of them shows.
 */
using UnityEngine;

public static class GhostRoom {
	static TriggerAmulet amulet;
	static WW_ScareAudio scare;
	static boo_script boo;
	static GameObject creature;
	static AniElenaWhispFlashAni flash;
	static ch1_gh2_moving_ghost_dialog walker;

	static GameObject Trigger(string name, float x, float scale) {
		GameObject go = Program.Make(name, x, -1);
		go.transform.localScale = new Vector3(scale, scale, 1);
		return go;
	}

	public static void Build() {
		GameObject a = Trigger("amuletTrigger", 1.5f, 1);
		amulet = Program.Add<TriggerAmulet>(a);
		amulet.audioSourceLink = Program.Add<AudioSource>(a);
		amulet.audioSourceLink.loop = true;
		amulet.amuletSoundClips = new[] { new AudioClip("amuletBlue", 4), new AudioClip("amuletRed", 4) };
		amulet.humanThroughGhostSnd = Program.Audio(a, "throughGhost");
		amulet.humanThroughGhostSnd.playOnAwake = false;
		amulet.humanThroughGhostSnd.clip = new AudioClip("throughGhost", 1.5f);

		GameObject t = Trigger("tunnel", 3, 0.6f);
		tunnel2_show_creature show = Program.Add<tunnel2_show_creature>(t);
		creature = Program.Make("creature", 3, -1, t);
		Program.Add<tk2dSprite>(creature);
		show.creatureSprite = creature;
		show.creatureComponent = Program.Add<CreatureX>(creature);

		Program.Add<ch1_gh2_labyrinth_wallcrack>(Trigger("wallcrack", 4.5f, 0.6f)).triggerCollider = TriggerBasic.triggerReactsWith.ghost;

		// The walking ghost: its loop of 20 s goes one way in the first half (facing right) and back in the second.
		GameObject w = Trigger("walkingGhost", 6, 0.6f);
		walker = Program.Add<ch1_gh2_moving_ghost_dialog>(w);
		Program.Add<TriggerDialog_save>(w).SAVE_ID = 520;
		walker.dialogID = "WALKING_GHOST"; walker.dialogBoxPrefab = Program.DialogPrefab;
		walker.FinishDiag = Program.Add<ch1_gh2_moving_ghost_dialog_finish>(w);
		walker.characterSprite = Program.Animator(Program.Make("walkingGhostSprite", 6, -1, w), "Ghost_", "Walk");
		walker.characterSprite.Sprite.scale = new Vector3(-1, 1, 1);
		walker.movingAnimation = Program.Add<Animation>(w);
		walker.movingAnimation.clip = new AnimationClip("ghost_walkingaround_ani", 20) { wrapMode = WrapMode.Loop };

		GameObject b = Program.Make("boo", 7.5f, -1);
		boo = Program.Add<boo_script>(b);
		boo.animator = Program.Animator(b, "", "Idle", "Hide", "Chase");

		GameObject s = Program.Make("scareAudio", 0, 0);
		Program.Add<AudioSource>(s);
		scare = Program.Add<WW_ScareAudio>(s);
		scare.dropClipsHere = new[] { new AudioClip("creak", 3), new AudioClip("knock", 3) };
		scare.waitTimeMin = 6; scare.waitTimeMax = 12;
		scare.panRangeMin = -1; scare.panRangeMax = 1;

		// The flash plays its clip once (4 s) and goes; it follows the camera, which follows the player.
		GameObject f = Program.Make("whispFlash", 0, 0);
		tk2dSpriteAnimator fa = Program.Add<tk2dSpriteAnimator>(f);
		fa.Library = new tk2dSpriteAnimation();
		fa.Library.clips = new[] { new tk2dSpriteAnimationClip { name = "Whisp_Flash", fps = 2, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once, frames = new string[8] } };
		fa.playAutomatically = true;
		flash = Program.Add<AniElenaWhispFlashAni>(f);
		flash.followObj = GameObject.FindWithTag("MainCamera").transform;
	}

	// What of the room shows: amulet glow, the creature, the boo, sounds, the ghost's lights, the flash.
	internal static string State() {
		string s = "";
		GameObject am = Player.elenaAmulet;
		if (am && am.activeSelf)
			s += " | amulet " + am.GetComponent<tk2dSpriteAnimator>().CurrentClip.name + " alpha " + am.renderer.sharedMaterial.color.a.ToString("0.00") + " sound " + amulet.audioSourceLink.clip.name + " " + amulet.audioSourceLink.volume.ToString("0.00");
		if (creature) s += " | creature x=" + creature.transform.position.x.ToString("0.00");
		if (boo && boo.animator.CurrentClip != null) s += " | boo " + boo.animator.CurrentClip.name + " x=" + boo.transform.position.x.ToString("0.00");
		if (scare && scare.audio.isPlaying) s += " | sound " + scare.audio.clip.name;
		GameObject g = Player.ghostFormObject;
		if (g) {
			Light l = g.GetComponentsInChildren<Light>(true)[0];
			s += " | ghost light " + l.intensity.ToString("0.00") + "/" + l.range.ToString("0.00") + " halo " + g.GetComponentsInChildren<Light2D>(true)[0].LightRadius.ToString("0.00");
		}
		AnimationState walk = walker ? walker.movingAnimation["ghost_walkingaround_ani"] : null;
		if (walk != null) s += " | walking ghost " + walk.time.ToString("0.00") + "/" + walk.length + " s speed " + walk.speed + " faces " + (walker.characterSprite.Sprite.scale.x < 0 ? "right" : "left");
		if (flash) s += " | flash x=" + flash.transform.position.x.ToString("0.00");
		return s;
	}
}
