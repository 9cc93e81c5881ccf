/*
 * Tests the options screens: the music and sound switches with their volume sliders, the credits
 * and achievement lists, the progress reset and the save file's defaults. Expected texts come from
 * the lang table, which is read directly from the language file in Resources. Most settings are
 * checked again after a restart on the same saves folder, so a test covers both the live effect
 * and what GameDataPTB.txt keeps.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class SettingsTest {
	/// <summary>
	/// Keeps only lines that contain a tab, with the key before the tab and the text after it, and
	/// turns each literal backslash-n into a newline so the texts match what the game shows; a
	/// duplicate key would make ToDictionary throw.
	/// </summary>
	static readonly Dictionary<string, string> lang = File.ReadAllLines(Path.Combine(Application.dataPath, "Resources", "Push The Box-IN.txt"))
		.Where(l => l.Contains('\t')).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1].Replace("\\n", "\n"));

	static SaveValue Save { get { return SaveValue.Instance; } }
	/// <summary>
	/// Slider values come back in Engine.Objects order, which puts the music slider before the
	/// sound slider.
	/// </summary>
	static float[] Sliders() { return Engine.Objects.Where(o => o.name == "slideBar(Clone)").Select(o => o.GetComponent<UISlider>().Value).ToArray(); }
	static int Frame(string name) { return Play.Get<UIButtonMaxi>(name).GetCurrentFrame(); }

	[Fact]
	public void OptionsSetMusicSoundAndVolumesAndKeepThemOverARestart() {
		Play play = new Play().ToMainScreen().Do("click option(Clone)", "wait 1");
		Assert.Matches("scene: Loading\\s+scene: Option - Screen", play.Text);
		AudioSource bgm = Play.Get<AudioSource>("BGM-Main(Clone)");
		// The music plays at the volume setting divided by 1.67: a MusicVolume of 1 gives about
		// 0.599, and the 0.5 set below gives about 0.299.
		Assert.Equal(1 / 1.67f, bgm.volume, 3);
		play.Do("click music(Clone)", "wait 1");
		Assert.Equal(0, bgm.volume);
		play.Do("click music(Clone)", "wait 1");
		Assert.Equal(1 / 1.67f, bgm.volume, 3);
		Assert.True(Save.MUSIC);
		play.Do("click sound(Clone)", "wait 1");
		Assert.False(Save.SOUND);
		play.Do("click sound(Clone)", "wait 1");
		Assert.True(Save.SOUND);
		// #2 selects the second slideBar(Clone), the one that sets the sound volume.
		play.Do("slide slideBar(Clone) 0.5", "slide slideBar(Clone)#2 0.25");
		Assert.Equal(0.5f / 1.67f, bgm.volume, 3);
		// Both switches are turned off before the restart, so the test shows the switches and the
		// slider values are saved separately.
		play.Do("click music(Clone)", "wait 1", "click sound(Clone)", "wait 1");

		play = new Play(play.Saves).ToMainScreen().Do("click option(Clone)", "wait 1");
		Assert.False(Save.MUSIC);
		Assert.False(Save.SOUND);
		Assert.Equal(new[] { 0.5f, 0.25f }, new[] { Save.MusicVolume, Save.SoundVolume });
		Assert.Equal(new[] { 0.5f, 0.25f }, Sliders());
		// Frame 2 is the off state of both switch buttons.
		Assert.Equal(new[] { 2, 2 }, new[] { Frame("music(Clone)"), Frame("sound(Clone)") });
		Assert.Equal(0, Play.Get<AudioSource>("BGM-Main(Clone)").volume);
		play.Do("click music(Clone)", "wait 1");
		Assert.Equal(0.5f / 1.67f, Play.Get<AudioSource>("BGM-Main(Clone)").volume, 3);
		// An unreadable save is kept as GameDataPTB.txt.bak once the game writes the settings
		// again.
		File.WriteAllText(Path.Combine(play.Saves, "GameDataPTB.txt"), "unreadable");
		play = new Play(play.Saves).ToMainScreen().Do("click option(Clone)", "wait 1", "click music(Clone)", "wait 1");
		Assert.Equal("unreadable", File.ReadAllText(Path.Combine(play.Saves, "GameDataPTB.txt.bak")));
	}

	[Fact]
	public void CreditsShowTheirTextsFromTheLanguageFile() {
		new Play().ToMainScreen().Do("click option(Clone)", "wait 1", "click credit(Clone)", "wait 1");
		string[] keys = { "PRODUCER", "EXECUTIVE_PRODUCER", "CO-EXECUTIVE_PRODUCER", "PRODUCTION_MANAGER", "PROJECT_LEADER",
			"GAME_CONCEPT&DESIGN", "ARTIST", "POST_PRODUCTION_MANAGER", "LEAD_PROGRAMMER", "PROGRAMMER", "MUSIC_SFX",
			"MARKETING", "SPECIAL_THANKS", "GOD_FAMILY_FRIENDS" };
		// label0 to label13 hold the fourteen credit texts in this key order.
		for (int i = 0; i < 14; i++) Assert.Equal(lang[keys[i]], Play.Get<SpriteText>("label" + i).Text);
	}

	[Fact]
	public void ThirtyMinutesOfPlayUnlockTheirGoalAndTheNewBadge() {
		// 1700 waits leave every achievement locked; 100 more, 1800 in total, unlock index 6 alone
		// and show gotNew on the options screen.
		Play play = new Play().ToMainScreen().Do("wait 1700");
		Assert.DoesNotContain(true, Save.ACHIEVEMENT);
		play.Do("wait 100", "click option(Clone)", "wait 1");
		Assert.Equal(new[] { 6 }, Enumerable.Range(0, 25).Where(i => Save.ACHIEVEMENT[i]));
		Assert.NotNull(GameObject.Find("gotNew(Clone)"));
		new Play(play.Saves).ToMainScreen();
		Assert.True(Save.ACHIEVEMENT[6]);
		Assert.True(Save.GotNewAch);
	}

	[Fact]
	public void GoalsScreenListsTheGoalsShowsTheUnlockedOneAndClearsTheBadge() {
		Play play = new Play().ToMainScreen().Do("wait 1800", "click option(Clone)", "wait 1", "click achievement(Clone)", "wait 1");
		Assert.Null(GameObject.Find("Achievement26"));
		List<string> texts = new List<string>();
		for (int i = 0; i < 25; i++) {
			GameObject row = GameObject.Find("Achievement" + (i + 1));
			texts.AddRange(row.GetComponentsInChildren<SpriteText>().Select(t => t.Text));
			// Only the unlocked row, the seventh, is drawn in frame 7, and locked rows stay at
			// frame 0.
			Assert.Equal(i == 6 ? 7 : 0, row.GetComponentsInChildren<UIButtonMaxi>()[0].GetCurrentFrame());
		}
		// Each row has two texts, fifty in all, each taken from the language file; the seventh
		// row's pair is texts 12 and 13.
		Assert.Equal(50, texts.Distinct().Count(t => lang.ContainsValue(t)));
		Assert.Equal(new[] { lang["PLAY_FOR_30_MINUTES"], lang["30_MINUTES"] }, texts.Skip(12).Take(2));
		Assert.False(Save.GotNewAch);
		new Play(play.Saves).ToMainScreen().Do("click option(Clone)", "wait 1");
		Assert.Null(GameObject.Find("gotNew(Clone)"));
	}

	[Fact]
	public void ResetDragWipesTheProgressKeepsTheSettingsAndAWrongDragNothing() {
		Play play = new Play().ToMainScreen().Do("wait 1800", "click play(Clone)", "wait 5", "click blur", "wait 2", "click level3", "wait 3");
		play = new Play(play.Saves).ToMainScreen().Do("click option(Clone)", "wait 1", "click music(Clone)", "wait 1", "click reset(Clone)", "wait 1",
			"down 187 234", "click Swine(Clone)", "move 320 234", "up", "wait 5");
		Assert.Equal("GameProgress - Screen", Application.loadedLevelName);
		Assert.True(Save.SudahMain[2] && Save.ACHIEVEMENT[6]);
		Assert.Equal(3, Save.LastLevelPlay);
		// Dragging on through 448 to 576 completes the reset: the game returns to options and
		// wipes played levels, achievements, scores and the last level, while the music switch
		// turned off earlier stays off.
		play.Do("down 187 234", "click Swine(Clone)", "move 320 234", "move 448 234", "move 576 234", "up", "wait 5");
		Assert.Equal("Option - Screen", Application.loadedLevelName);
		new Play(play.Saves).ToMainScreen();
		Assert.DoesNotContain(true, Save.SudahMain.Concat(Save.ACHIEVEMENT));
		Assert.All(Save.Score, s => Assert.Equal(0, s));
		Assert.Equal(0, Save.LastLevelPlay);
		Assert.False(Save.MUSIC);
	}

	[Fact]
	public void LanguageFileRules() {
		Play play = new Play().ToMainScreen();
		Assert.DoesNotMatch("TextManager|Language Not Found", play.Text);
		// An unknown key comes back unchanged, and texts contain real newlines.
		Assert.Equal("NO_SUCH_KEY", TextManager.GetText("NO_SUCH_KEY"));
		Assert.Equal("Tuhan, Keluarga\ndan Teman-teman", TextManager.GetText("GOD_FAMILY_FRIENDS"));
		Assert.Equal(lang["BEST_SCORE"], TextManager.GetText("BEST_SCORE", true));
	}

	[Fact]
	public void SaveFileDefaultsAndTheDemoUntilAPurchase() {
		Play play = new Play().ToMainScreen();
		XElement data = XDocument.Load(Path.Combine(play.Saves, "GameDataPTB.txt")).Root;
		// A new save has music and sound on at volume 1, 100 entries each in SudahMain and Score,
		// and 25 achievements.
		Assert.Equal("true true 1 1", string.Join(" ", new[] { "Music", "Sound", "MusicVolume", "SoundVolume" }.Select(n => data.Element(n).Value)));
		Assert.Equal(new[] { 100, 100, 25 }, new[] { "SudahMain", "Score", "Achievement" }.Select(n => data.Element(n).Elements().Count()));
		// With IsFree set to "1" the options screen shows the restore button, and with "2" it does
		// not.
		PlayerPrefs.SetString("IsFree", "1");
		new Play(play.Saves).ToMainScreen().Do("click option(Clone)", "wait 1");
		Assert.NotNull(GameObject.Find("restore"));
		PlayerPrefs.SetString("IsFree", "2");
		new Play(play.Saves).ToMainScreen().Do("click option(Clone)", "wait 1");
		Assert.Null(GameObject.Find("restore"));
	}
}
