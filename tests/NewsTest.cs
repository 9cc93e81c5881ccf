/*
 * Checks the main screen's news badge and news panel against a catalogue file written into the
 * saves folder before the game starts. PlayerPrefs keys ProductDate[i] hold the dates already
 * seen. The badge counts as shown when newsUpdate lies in front of z 800.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class NewsTest {
	/// <summary>A fresh play whose catalogue holds these products.</summary>
	static Play WithCatalogue(params (bool news, string date)[] products) {
		Play play = new Play();
		// Each product becomes a ProductData element carrying its news flag and date, in the order
		// given.
		string items = string.Concat(products.Select(p => "<ProductData><productNews>" + (p.news ? "true" : "false")
			+ "</productNews><productDate>" + p.date + "</productDate></ProductData>"));
		File.WriteAllText(Path.Combine(play.Saves, "KatalogDataPTB.txt"), "<StoreAppData><productList>" + items + "</productList></StoreAppData>");
		return play;
	}
	static bool Badge { get { return GameObject.Find("newsUpdate").transform.position.z < 800; } }
	static float PanelY { get { return GameObject.Find("tombolNews").transform.position.y; } }
	static bool ConProblemHidden { get { return Play.Get<SpriteText>("conProblem").IsHidden(); } }

	[Fact]
	public void TheBadgeShowsNewsUntilTheNewsButtonStoresItsDate() {
		Play play = WithCatalogue((true, "2024-05-01")).ToMainScreen();
		Assert.True(Badge);
		// Clicking tombolNews stores the first product's date under ProductDate[0], which hides
		// the badge now and after a restart.
		play.Do("click tombolNews", "wait 1");
		Assert.False(Badge);
		Assert.Equal("2024-05-01", PlayerPrefs.GetString("ProductDate[0]"));
		new Play(play.Saves).ToMainScreen();
		Assert.False(Badge);
	}

	[Fact]
	public void TheNewsButtonSlidesThePanelDownAndBack() {
		Play play = new Play().ToMainScreen().Do("click tombolNews", "wait 1");
		// The panel slides from y 443 down to 316 within a second and shows conProblem while it is
		// down.
		Assert.Equal(316, PanelY, 1);
		Assert.False(ConProblemHidden);
		play.Do("click tombolNews", "wait 1");
		Assert.Equal(443, PanelY, 1);
		Assert.True(ConProblemHidden);
	}

	[Fact]
	public void EscapeWhileThePanelIsDownSlidesItAwayBeforeTheQuitQuestion() {
		// Escape raises the quit blur at once but keeps time running until the panel has slid back
		// up; only then is the game paused.
		Play play = new Play().ToMainScreen().Do("click tombolNews", "wait 1", "key escape");
		Assert.NotNull(GameObject.Find("blurObj"));
		Assert.Equal(1, Time.timeScale);
		play.Do("wait 1");
		Assert.Equal(443, PanelY, 1);
		Assert.True(ConProblemHidden);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void AReturningPlayerGetsTheTipsAndClosingThemClearsTheBlur() {
		Play play = new Play().ToMainScreen();
		// The first five levels are marked as played and saved, so the next start counts as a
		// returning player and shows the tips over a blur at alpha 0.3.
		for (int i = 0; i < 5; i++) SaveValue.Instance.SudahMain[i] = true;
		SaveValue.Instance.saveToFile();
		play = new Play(play.Saves).ToMainScreen();
		Assert.NotNull(GameObject.Find("Maximize_Tips"));
		Assert.Equal(0.3f, Play.Get<UIButtonMaxi>("blur(Clone)").color.a, 2);
		play.Do("click close", "wait 1");
		Assert.Null(GameObject.Find("Maximize_Tips"));
		Assert.Equal(0, Play.Get<UIButtonMaxi>("blur(Clone)").color.a);
	}

	// Rules: only the leading news products count, each until its own date is stored; an unreadable catalogue is none.
	[Fact]
	public void OnlyLeadingNewsWithAnUnstoredDateIsNews() {
		// A first product that is not news hides the news product after it; with two news
		// products, the badge stays until each has its date stored.
		WithCatalogue((false, "a"), (true, "b")).ToMainScreen();
		Assert.False(Badge);
		Play play = WithCatalogue((true, "a"), (true, "b"));
		PlayerPrefs.SetString("ProductDate[0]", "a");
		play.ToMainScreen();
		Assert.True(Badge);
		PlayerPrefs.SetString("ProductDate[1]", "b");
		new Play(play.Saves).ToMainScreen();
		Assert.False(Badge);
		play = new Play();
		File.WriteAllText(Path.Combine(play.Saves, "KatalogDataPTB.txt"), "not a catalogue");
		play.ToMainScreen();
		Assert.False(Badge);
	}
}
