/*
 * Drives the game through scripted input with Play: it opens levels from the level select and
 * checks the board pieces, the pause menu, the editing buttons and what a saved level loads back
 * as. Open is the shared entry, so every test depends on the same scene flow from the main screen
 * to a level. Positions are compared against Cell, which turns grid coordinates into world
 * positions. A new Play given play.Saves restarts on the same save folder, which is how the tests
 * check what a restart keeps.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;
using L = saveSoalStructure.SusunanSoal.LevelDetail;

public class GameSceneTest {
	// Main screen, play, the opening on a first play, then the level's button.
	static Play Open(Play play, int level) {
		play.ToMainScreen().Do("click play(Clone)", "wait 4");
		// The opening plays only on a fresh save (the first test checks that a restart skips it),
		// so blur is clicked only when that scene actually loaded.
		if (Application.loadedLevelName == "AnimPembuka") play.Do("click blur", "wait 2");
		return play.Do("click level" + level, "wait 3");
	}
	static Vector3 Pos(string name) { return GameObject.Find(name).transform.position; }
	static int Frame(string name) { return Play.Get<UIButton>(name).CurFrame; }
	/// <summary>
	/// Positions come back in Engine.Objects order, so asserting on the whole array also fixes the
	/// order in which the level created those pieces.
	/// </summary>
	static Vector3[] All(string name) { return Engine.Objects.Where(o => o.name == name).Select(o => o.transform.position).ToArray(); }
	/// <summary>
	/// The grid step is 128 units, with column 0 at x -448 and row 0 at y 320, and rows run
	/// downward; for example Cell(1, 1) is (-320, 192, 700) and Cell(7, 2) is (448, 64, 700).
	/// </summary>
	static Vector3 Cell(int x, int y) { return new Vector3(x * 128 - 448, 320 - y * 128, 700); }

	[Fact]
	public void LevelSelectOpensLevelOneWithItsPieces() {
		Play play = Open(new Play(), 1);
		Assert.Equal("PushTheBox - Game", Application.loadedLevelName);
		Assert.Equal(Cell(1, 1), Pos("swine"));
		Assert.Equal(Cell(7, 2), Pos("door"));
		Assert.Equal(new[] { Cell(4, 1), Cell(4, 2), Cell(6, 4) }, All("item19"));
		// Rotations are read in the same object order as All, so the third item19, the one at
		// Cell(6, 4), is the one turned 90 degrees.
		Assert.Equal(new[] { 0f, 0, 90 }, Engine.Objects.Where(o => o.name == "item19").Select(o => o.transform.eulerAngles.z));
		Assert.Equal("atas", Play.Get<extraItems_script>("item12").arahExtraItem);
		Assert.Equal(Cell(2, 3), Pos("item12"));
		// Opening a level records it as the last level played and marks SudahMain at index level
		// minus one.
		Assert.Equal(1, SaveValue.Instance.LastLevelPlay);
		Assert.True(SaveValue.Instance.SudahMain[0]);
		// Kept in the save: a second start skips the opening.
		new Play(play.Saves).ToMainScreen().Do("click play(Clone)", "wait 4");
		Assert.Equal("InLevelSelect", Application.loadedLevelName);
	}

	[Fact]
	public void MenuShowsTheBestScoreAndContinueResumes() {
		Play play = Open(new Play(), 1);
		// The score is written straight into the save before the menu opens, so the menu shows
		// whatever Score[0] holds for level 1.
		SaveValue.Instance.Score[0] = 250; // as a won level leaves it
		play.Do("click menuBut", "wait 1");
		// The menu pauses time and stops the level music, and continuing must undo both.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Skor Terbaik :", Play.Get<SpriteText>("text40(Clone)").Text);
		Assert.Equal("250", Play.Get<SpriteText>("text70(Clone)").Text);
		Assert.False(Play.Get<AudioSource>("BGM-Game(Clone)").isPlaying);
		play.Do("click continueBut(Clone)", "wait 1");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("continueBut(Clone)"));
		Assert.Equal(Vector3.zero, Pos("UICamera"));
		Assert.True(Play.Get<AudioSource>("BGM-Game(Clone)").isPlaying);
	}

	[Fact]
	public void SkipShowsTheLoadedAdThenOpensLevelTwo() {
		// Skipping from the menu goes to the next level and shows an interstitial, which play.Text
		// logs.
		Play play = Open(new Play(), 1).Do("click menuBut", "wait 1", "click skipLevelBut(Clone)", "wait 2");
		Assert.Contains("ad: interstitial shown", play.Text);
		Assert.Equal(2, SaveValue.Instance.LastLevelPlay);
		// Level two's layout replaces level one's, and no Set1(Clone) survives the switch.
		Assert.Equal(Cell(2, 4), Pos("swine"));
		Assert.Equal(Cell(6, 5), Pos("doorLever"));
		Assert.Null(GameObject.Find("Set1(Clone)"));
	}

	[Fact]
	public void DemoStopsAtTheLastFreeLevel() {
		// A fresh save always shows the opening, so blur is clicked here without the check Open
		// makes.
		Play play = new Play().ToMainScreen().Do("click play(Clone)", "wait 4", "click blur", "wait 2");
		// Frame 2 marks the locked level16 button, and clicking it leaves the level select open.
		Assert.Equal(2, Frame("level16"));
		play.Do("click level16", "wait 3");
		Assert.Equal("InLevelSelect", Application.loadedLevelName);
		play.Do("click level15", "wait 3", "click menuBut", "wait 1");
		// On level15 the skip button is drawn in frame 2, and skipping neither advances
		// LastLevelPlay nor shows an ad.
		Assert.Equal(2, Frame("skipLevelBut(Clone)"));
		play.Do("click skipLevelBut(Clone)", "wait 2");
		Assert.Equal(15, SaveValue.Instance.LastLevelPlay);
		Assert.DoesNotContain("interstitial", play.Text);
	}

	[Fact]
	public void SelectLevelAndMainMenuGoThere() {
		// Going back to the level select resumes time and keeps the level music object alive; only
		// the main menu destroys it.
		Play play = Open(new Play(), 1).Do("click menuBut", "wait 1", "click selectLevelBut(Clone)", "wait 2");
		Assert.Equal("InLevelSelect", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(GameObject.Find("BGM-Game(Clone)"));
		play.Do("click level2", "wait 3", "click menuBut", "wait 1", "click mainMenuBut(Clone)", "wait 2");
		Assert.Equal("Main - Screen", Application.loadedLevelName);
		Assert.Null(GameObject.Find("BGM-Game(Clone)"));
	}

	[Fact]
	public void RefreshRestartsTheLevel() {
		// clearBut removes the placed pieces, and refreshBut reloads the level, bringing back all
		// three item19 and the swine's start cell.
		Play play = Open(new Play(), 1).Do("click clearBut");
		Assert.Empty(All("item19"));
		play.Do("click refreshBut", "wait 3");
		Assert.Equal(3, All("item19").Length);
		Assert.Equal(Cell(1, 1), Pos("swine"));
	}

	[Fact]
	public void ZoomOutAndATapZoomsBackIn() {
		// zoomBut widens the main camera to orthographic size 575, and any tap on touchArea
		// returns it to 384.
		Play play = Open(new Play(), 1).Do("click zoomBut");
		Assert.Equal(575, Play.Get<Camera>("Main Camera").orthographicSize);
		play.Do("click touchArea");
		Assert.Equal(384, Play.Get<Camera>("Main Camera").orthographicSize);
	}

	[Fact]
	public void ClearEmptiesTheBoardAndSaveKeepsIt() {
		Play play = Open(new Play(), 1).Do("click clearBut");
		Assert.Empty(All("item12"));
		play.Do("click saveBut");
		// Reopening level 1 on the same saves loads the emptied board, with swine and door at
		// fixed spots that no Cell(x, y) yields, since -780 + 448 is not a multiple of 128.
		Open(new Play(play.Saves), 1);
		Assert.Empty(All("item19"));
		Assert.Equal(new Vector3(-780, 530, 700), Pos("swine"));
		Assert.Equal(new Vector3(-925, 530, 700), Pos("door"));
	}

	[Fact]
	public void FullVersionOpensBoardTwoWithTheCameraOnThePig() {
		Play play = new Play();
		// The purchase is marked as made, and restore in options is given 20 seconds of waiting to
		// apply it before level 61 is opened.
		Store.SetBought(true, false);
		play.ToMainScreen().Do("click option(Clone)", "wait 2", "click restore", "wait 20");
		Open(play, 61);
		Assert.Equal(61, SaveValue.Instance.LastLevelPlay);
		// On level 61 the large floor background is present and the camera follows the swine at
		// depth 0; zoom centres the camera on the origin and a tap brings it back to the swine.
		Assert.NotNull(GameObject.Find("latar_besar-lantai(Clone)"));
		Vector3 pig = Pos("swine");
		Assert.Equal(new Vector3(pig.x, pig.y, 0), Pos("Main Camera"));
		play.Do("click zoomBut", "wait 1");
		Assert.Equal(Vector3.zero, Pos("Main Camera"));
		play.Do("click touchArea", "wait 1");
		Assert.Equal(new Vector3(pig.x, pig.y, 0), Pos("Main Camera"));
		// Continue leaves the side panels as they were.
		Transform side = GameObject.Find("addLeft").transform;
		// addLeft's position and scale are captured before the menu opens, so a pause and continue
		// must leave both as they were.
		Vector3[] before = { side.position, side.localScale };
		play.Do("click menuBut", "wait 1", "click continueBut(Clone)", "wait 1");
		Assert.Equal(before, new[] { side.position, side.localScale });
		Assert.Equal(new Vector3(pig.x, pig.y, 0), Pos("Main Camera"));
	}

	[Fact]
	public void PlayAndRotateToggleAndHoldTheBoardAgainstClearAndSave() {
		// While playBut is on (frame 1), clear and save are ignored: the three item19 stay and no
		// LevelSoal.txt is written.
		Play play = Open(new Play(), 1).Do("click playBut", "wait 1");
		Assert.Equal(1, Frame("playBut"));
		play.Do("click clearBut", "click saveBut");
		Assert.Equal(3, All("item19").Length);
		Assert.False(File.Exists(Path.Combine(play.Saves, "LevelSoal.txt")));
		// Switching to rotate turns play off, and rotate mode also blocks clear until it is
		// switched off again.
		play.Do("click playBut", "click rotateBut");
		Assert.Equal(0, Frame("playBut"));
		Assert.Equal(1, Frame("rotateBut"));
		play.Do("click clearBut");
		Assert.Equal(3, All("item19").Length);
		play.Do("click rotateBut", "click clearBut");
		Assert.Equal(0, Frame("rotateBut"));
		Assert.Empty(All("item19"));
	}

	[Fact]
	public void ClearSetsTheDoorAndLeversUpright() {
		Play play = Open(new Play(), 2);
		// The door and both levers are turned upside down so the clear can be seen resetting their
		// z rotation to 0.
		foreach (string n in new[] { "door", "doorLever", "laserLever" }) GameObject.Find(n).transform.eulerAngles = new Vector3(0, 0, 180);
		play.Do("click clearBut");
		Assert.Equal(new[] { 0f, 0, 0 }, new[] { "door", "doorLever", "laserLever" }.Select(n => GameObject.Find(n).transform.eulerAngles.z));
	}

	/// <summary>
	/// Serialises a level to XML text so that two separate LevelDetail instances, nested lists
	/// included, can be compared by content.
	/// </summary>
	static string Xml(L level) {
		StringWriter w = new StringWriter();
		new XmlSerializer(typeof(L)).Serialize(w, level);
		return w.ToString();
	}

	[Fact]
	public void SaveWritesBackExactlyWhatTheLevelLoaded() {
		Play play = new Play();
		// Builds a level 3 that uses every kind of detail list, some with two entries, so the
		// round trip covers both the values and the order inside each list.
		L d = new L { levelGame = 3, tipeLatar = 1, jenisLatar = 1, arahPandangSwine = "kiri", koorXPintu = 0, koorYPintu = 2, arahMenujuPintu = "kiri",
			pintuTertutup = true, koorXTuasPintu = 5, koorYTuasPintu = 5, arahTuasPintu = "atas", koorXTuasLaser = 6, koorYTuasLaser = 5, arahTuasLaser = "bawah" };
		// 48 map cells, all 0 except the ones set below.
		int[] m = new int[48];
		m[0] = m[20] = m[21] = 19; // the corner wall has no detail
		m[9] = 1; m[10] = m[11] = 13; m[12] = m[13] = 17; m[17] = m[18] = 12; m[19] = 14;
		d.mapping.AddRange(m);
		d.dataWall.AddRange(new[] { new L.WallDetail { rotateZ = 90 }, new L.WallDetail { rotateZ = 270 } });
		d.dataPortal.AddRange(new[] { new L.PortalDetail { portalX = 6, portalY = 4 }, new L.PortalDetail { portalX = 1, portalY = 3 } });
		d.dataWolf.Add(new L.WolfDetail { arahPandangWolf = "atas", patroliPathX = { 4, 4, 7 }, patroliPathY = { 0, 3, 5 } });
		d.dataWolf.Add(new L.WolfDetail { arahPandangWolf = "kanan", patroliPathX = { 2 }, patroliPathY = { 4 } });
		d.dataSpring.AddRange(new[] { new L.SpringDetail { arahSpring = "atas" }, new L.SpringDetail { arahSpring = "kiri" } });
		d.dataEscalator.Add(new L.EscalatorDetail { arahEscalator = "bawah" });
		d.dataFan.AddRange(new[] { new L.FanDetail { ArahAngin = "atas", fanX = 1, fanY = 4 }, new L.FanDetail { ArahAngin = "kanan", fanX = 3, fanY = 5 } });
		d.dataLaser.Add(new L.LaserDetail { arahLaser = "kiri", laserX = 7, laserY = 3 });
		d.dataScout.AddRange(new[] { new L.ScoutDetail { arahScout = "atas", scoutX = 6, scoutY = 1 }, new L.ScoutDetail { arahScout = "bawah", scoutX = 0, scoutY = 5 } });
		// The level is added straight to the loaded level data, so opening level 3 builds it and
		// saveBut writes it out.
		gameSaveLoad._DataSoal.dataLevel.Add(d);
		Open(play, 3).Do("click saveBut");
		// A new Play on the same folder reloads the level data from the saves, so the lookup below
		// reads what was written rather than the instance built here.
		new Play(play.Saves);
		Assert.Equal(Xml(d), Xml(gameSaveLoad._DataSoal.dataLevel.Find(s => s.levelGame == 3)));
	}
}
