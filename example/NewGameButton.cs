/*
 * The host's part for the main menu's new-game button: the UI event that a Unity scene sets on the
 * button, fired here by the press that starts a new game (O in the menu). It fades the menu's music
 * out and lets it die when done (FancyAudioSource.StartFadeDown(true)), so the fade goes on across
 * the load.
 */
using UnityEngine;

public class NewGameButton : MonoBehaviour {
	public FancyAudioSource music;

	public virtual void Update() {
		if (HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_O) music.StartFadeDown(true);
	}
}
