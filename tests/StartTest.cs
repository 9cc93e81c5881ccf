/*
 * Checks the start-up chain from the publisher screen to the main screen, the escape quit dialog,
 * and that every screen can be reached by clicks alone.
 */
using UnityEngine;
using Xunit;

public class StartTest {
	[Fact]
	public void PublisherAndLogoLeadToTheMainScreen() {
		Play play = new Play().Do("wait 1");
		// One second in, the publisher scene shows its logo texture.
		Assert.Equal("logo_pellara", Play.Get<exSprite>("logoPublisher").renderer.material.mainTexture.name);
		play.ToMainScreen();
		Assert.Matches("(?s)scene: Publisher.*scene: Logo - Maximize.*scene: Main - Screen", play.Text);
	}

	[Fact]
	public void EscapeAsksToQuitNoResumesYesQuits() {
		// Escape opens the quit question over blurObj: no closes it and resumes time, and yes asks
		// the engine to quit.
		Play play = new Play().ToMainScreen().Do("key escape");
		Assert.NotNull(GameObject.Find("blurObj"));
		play.Do("click no(Clone)");
		Assert.Null(GameObject.Find("blurObj"));
		Assert.Equal(1, Time.timeScale);
		play.Do("key escape", "click yes(Clone)", "wait 1");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void EveryScreenOpensByClicks() {
		Play play = new Play().ToMainScreen();
		string[][] trail = {
			new[] { "click option(Clone)", "Option - Screen" },
			new[] { "click credit(Clone)", "Credit - Screen" },
			new[] { "down 500 300", "Option - Screen" },
			new[] { "click achievement(Clone)", "Achievement - Screen" },
			new[] { "click back(Clone)", "Option - Screen" },
			new[] { "click reset(Clone)", "GameProgress - Screen" },
			new[] { "click back(Clone)", "Option - Screen" },
			new[] { "click back(Clone)", "Main - Screen" },
			new[] { "click play(Clone)", "AnimPembuka" },
			new[] { "click blur", "InLevelSelect" },
		};
		// Each step waits for the current scene, acts, releases any held press with up and waits
		// for the next scene; on the credit screen a plain press returns to options.
		foreach (string[] step in trail) {
			play.Do("wait 3", step[0], "up", "wait 1");
			Assert.Equal(step[1], Application.loadedLevelName);
		}
		new Play().ToMainScreen().Do("click more(Clone)", "wait 1");
		Assert.Equal("KatalogScene", Application.loadedLevelName);
	}
}
