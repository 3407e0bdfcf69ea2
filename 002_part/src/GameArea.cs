/*
 * The areas of the game; a MusicManager plays the music of its own area.
 */
public enum GameArea { Overworld, Mansion }
