/*
 * xUnit tests that start a Play, drive the game through scripted steps (clicks on named objects,
 * key presses, waits in seconds) and then check the engine's log text, the loaded scene, the AdMob
 * controller's banners and SaveValue's IN_DEMO flag. Store.SetBought is called before a scene is
 * reached, so the store's answer is fixed before any button asks it. Persistent state comes from
 * PlayerPrefs and play.Saves, which is how the last test carries a purchase across a restart.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class AdsAndStoreTest {
	/// <summary>
	/// The list holds hidden banners too, so tests filter on visible wherever only the shown ones
	/// count.
	/// </summary>
	static List<AdBanner> Banners { get { return Singletone<AndroidAdMobController>.instance.banners; } }
	/// <summary>
	/// The expected log line for opening the store page; RateUs expects it with "_Free" added, and
	/// BuyFull expects it as the last line.
	/// </summary>
	const string Store_ = "OpenURL: https://play.google.com/store/apps/details?id=com.example.PushTheBox";

	[Fact]
	public void BannersShowOnTheMainScreenHideForTheOpeningAndItsSkipMakesOne() {
		Play play = new Play().ToMainScreen();
		// \s+ allows any whitespace between the two log lines, so the banner must be logged right
		// after the scene change.
		Assert.Matches(@"scene: Main - Screen\s+\[log\] ad: banner shown at LowerCenter", play.Text);
		Assert.Equal(2, Banners.Count(b => b.visible));
		play.Do("click play(Clone)", "wait 2");
		Assert.Equal("AnimPembuka", Application.loadedLevelName);
		Assert.DoesNotContain(Banners, b => b.visible);
		// After the opening plays for 3 more seconds and blur is clicked, exactly one banner is
		// shown again, at LowerCenter.
		play.Do("wait 3", "click blur");
		Assert.Equal(TextAnchor.LowerCenter, Banners.Single(b => b.visible).anchor);
	}

	[Fact]
	public void DisableAdsOpensTheLauncherAndBothButtonsLeaveTheGameFree() {
		Play play = new Play().ToMainScreen();
		// Each pass reopens the launcher; with nothing bought, neither button ends the demo, and
		// the count of 2 shows that no banners were added.
		foreach (string button in new[] { "btnGooglePlay", "btnSaldo" }) {
			play.Do("click disableAds");
			Assert.NotNull(GameObject.Find("Launcher"));
			play.Do("click " + button, "wait 1");
			Assert.Null(GameObject.Find("Launcher"));
		}
		Assert.Contains("store: Google Play purchase of full_version not paid", play.Text);
		Assert.Equal("Main - Screen", Application.loadedLevelName);
		Assert.True(SaveValue.Instance.IN_DEMO);
		Assert.Equal(2, Banners.Count);
	}

	[Fact]
	public void RestoreOnTheOptionsScreenStaysFree() {
		Play play = new Play().ToMainScreen().Do("click option(Clone)", "wait 1", "click restore", "wait 1");
		Assert.Contains("store: Google Play restore of full_version not bought", play.Text);
		Assert.Equal("Option - Screen", Application.loadedLevelName);
		Assert.True(SaveValue.Instance.IN_DEMO);
	}

	[Fact]
	public void TheExtraAdsButtonShowsAnInterstitialAndLoadsTheNext() {
		Play play = new Play().ToMainScreen().Do("click option(Clone)", "wait 1", "click BtnExtraClick", "click BtnExtraClick");
		Assert.Equal(2, Regex.Matches(play.Text, "ad: interstitial shown").Count);
	}

	[Fact]
	public void YesInTheQuitDialogShowsTheLoadedAdAndQuitsWhenItCloses() {
		Play play = new Play().ToMainScreen().Do("key escape", "click yes(Clone)");
		Assert.Matches(@"ad: interstitial shown\s+Application.Quit", play.Text);
		play = new Play().ToMainScreen();
		// The second run turns AdMob off on a fresh Play, so the quit must happen with no ad
		// shown.
		GlobalInstance.Instance.AdMobAvailable = false;
		play.Do("key escape", "click yes(Clone)");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void RateUsOpensTheStore() {
		Assert.Contains(Store_ + "_Free", new Play().ToMainScreen().Do("click rateUs").Text);
	}

	[Fact]
	public void BuyFullOpensLinkBuyFullWhenReachableElseTheStore() {
		Play play = new Play().ToMainScreen().Do("click buyFull", "wait 1");
		// Trim drops the final newline, so EndsWith checks the last log line; timeScale must be
		// back at 1 after the wait.
		Assert.EndsWith(Store_, play.Text.Trim());
		Assert.Equal(1, Time.timeScale);
		string link = "file://" + Path.Combine(Application.dataPath, "Resources", "LevelSoal.txt");
		Katalog_GlobalDefines.Instance.LINK_BUY_FULL = link;
		Assert.EndsWith("OpenURL: " + link, play.Do("click buyFull", "wait 1").Text.Trim());
	}

	[Theory]
	[InlineData("btnGooglePlay", true, false)]
	[InlineData("btnSaldo", false, true)]
	public void APurchaseRestartsAtTheLogoAsTheFullVersion(string button, bool googlePlay, bool saldo) {
		Play play = new Play();
		// Each case makes only the store behind its own button report a purchase.
		Store.SetBought(googlePlay, saldo);
		play.ToMainScreen().Do("click disableAds", "click " + button, "wait 1");
		Assert.Equal("Logo - Maximize", Application.loadedLevelName);
		Assert.False(SaveValue.Instance.IN_DEMO);
		Assert.Empty(Banners);
		play.ToMainScreen();
		Assert.Null(GameObject.Find("disableAds"));
		play.Do("click play(Clone)", "wait 5", "click blur", "wait 2");
		Assert.Equal("InLevelSelect", Application.loadedLevelName);
		Assert.Equal(0, Play.Get<UIButtonMaxi>("level100").CurFrame);
		Assert.Empty(Banners);
	}

	// Rules: each launcher button asks its own store only; the demo lasts until "IsFree" is "2", and that outlasts a restart.
	[Fact]
	public void EachLauncherButtonAsksOnlyItsOwnStore() {
		Play play = new Play();
		Store.SetBought(true, false);
		play.ToMainScreen().Do("click disableAds", "click btnSaldo", "wait 1");
		// Each purchase is reported by the other store than the button pressed, so neither click
		// may end the demo.
		Store.SetBought(false, true);
		play.Do("click disableAds", "click btnGooglePlay", "wait 1");
		Assert.Equal("Main - Screen", Application.loadedLevelName);
		Assert.True(SaveValue.Instance.IN_DEMO);
	}

	[Fact]
	public void OnlyIsFree2EndsTheDemoAndItOutlastsARestart() {
		Play play = new Play();
		// "1" is not enough: disableAds still shows, and only the later restore with Saldo bought
		// ends the demo.
		PlayerPrefs.SetString("IsFree", "1");
		play.ToMainScreen();
		Assert.NotNull(GameObject.Find("disableAds"));
		Store.SetBought(false, true);
		play.Do("click option(Clone)", "wait 1", "click restore", "wait 1");
		// Passing play.Saves to a new Play keeps the saved state, so the full version must survive
		// the restart.
		play = new Play(play.Saves).ToMainScreen();
		Assert.False(SaveValue.Instance.IN_DEMO);
		Assert.Empty(Banners);
		Assert.Null(GameObject.Find("disableAds"));
	}
}
