using UnityEngine;
using Xunit;

public class StartTest {
	[Fact]
	public void PublisherAndLogoLeadToTheMainScreen() {
		Play play = new Play().ToMainScreen();
		Assert.Matches("(?s)scene: Publisher.*scene: Logo - Maximize.*scene: Main - Screen", play.Text);
	}

	[Fact]
	public void EscapeAsksToQuitNoResumesYesQuits() {
		Play play = new Play().ToMainScreen().Do("key escape");
		Assert.NotNull(GameObject.Find("blurObj"));
		play.Do("click no(Clone)");
		Assert.Null(GameObject.Find("blurObj"));
		Assert.Equal(1, Time.timeScale);
		play.Do("key escape", "click yes(Clone)", "wait 1");
		Assert.True(Engine.QuitRequested);
	}
}
