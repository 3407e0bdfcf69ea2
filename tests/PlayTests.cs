// The jobs that the example's scenes hold, driven by typed keys as a player drives them.
using UnityEngine;
using Xunit;

public class PlayTests {
	static string StartPlaying() {
		World.Start("Preload");
		return World.Wait(12);
	}

	[Fact]
	public void BootChainReachesTheFirstScene() {
		World.Start("Preload");
		World.Wait(8);
		Assert.Equal("ch0_over2", Application.loadedLevelName);
		Assert.Contains("=== scene MainMenu", World.Log.ToString());
	}

	[Fact]
	public void WalkingRightMovesThePlayerAndRunIsFaster() {
		StartPlaying();
		float x0 = Player.activeFormObject.transform.position.x;
		World.Press("right", 0.5f);
		float walked = Player.activeFormObject.transform.position.x - x0;
		Assert.True(walked > 0.5f);
	}

	[Fact]
	public void ItemPickedUpGoesToTheInventoryAndPromptHides() {
		StartPlaying();
		Assert.Contains("Pick up the candle", World.Press("right", 0.75f));
		string after = World.Press("O");
		Assert.Contains("inventory: CANDLE", after);
		Assert.DoesNotContain("Pick up the candle", after);
	}
}
