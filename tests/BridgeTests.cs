/*
 * Checks the game's Android bridge against the printing AndroidJavaObject. Each bridge request
 * should appear in the captured output as a static call on the current activity, and the activity
 * should be looked up once while the bridge object is kept across loads. Only a reported
 * remove-ads purchase should store the ads pref and hide the buy button. The once-a-day flag, the
 * percent roll and the share call are checked as well.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BridgeTests : Session {

	[Fact]
	public void TheFirstBridgeSurvivesLoadsAndLooksUpTheActivityOnce () {
		var first = UIData._Instance;
		Assert.Single (Regex.Matches (output.ToString (), "GetStatic currentActivity"));
		Assert.DoesNotContain ("GetStatic", Do ("load Level1", "load Mainmenu"));
		Assert.Same (first, UIData._Instance);
		Assert.Single (Host.objects, o => o.name == "UIData");
	}

	[Fact]
	public void AdRequestsReachTheActivity () {
		var bridge = UIData._Instance;
		Do ();
		bridge.ShowAd ("show");
		bridge.ShowAdXX ();
		bridge.ShowAdZS ();
		bridge.ShowAdBN ();
		bridge.hideAdBN ();
		bridge.showAdicon ();
		bridge.hideAdicon ();
		bridge.QuitGame ();
		bridge.UnityStar ();
		// The activity object is named class + ".currentActivity", so a request prints, for
		// example, "...currentActivity CallStatic showAdInGame(show)".
		foreach (var call in new[] { "showAdInGame(show)", "showVideoInGame()", "exitGame(2)", "showBannerInGame()", "hideBannerInGame()", "showAdiconInGame()", "hideAdiconInGame()", "QuitGame()", "JavaStar()" }) {
			Assert.Contains ("currentActivity CallStatic " + call, output.ToString ());
		}
	}

	[Fact]
	public void RemoveAdsIsAskedForAndOnlyAReportedPurchaseHidesTheBuyButton () {
		Assert.Contains ("CallStatic startbuy(removeads)", Do ("click buy", "wait 5"));
		Assert.True (Shown ("buyBtn"));
		Assert.False (PlayerPrefs.HasKey ("ads"));
		UIData._Instance.buysuccess ("coins");
		Assert.True (Shown ("buyBtn"));
		UIData._Instance.buysuccess ("removeads");
		Assert.Equal (1, PlayerPrefs.GetInt ("ads"));
		Assert.False (Shown ("buyBtn"));
	}

	[Fact]
	public void SwitchPaySetsTheAdSwitch () {
		UIData._Instance.SwitchPay ("1");
		Assert.Equal (1, UIData._Instance.Switch);
	}

	[Fact]
	public void IsNewDayOnlyOnTheDaysFirstCall () {
		Assert.True (UIData.isNewDay ());
		Assert.False (UIData.isNewDay ());
		Assert.Equal ("/" + DateTime.Now.ToLongDateString (), PlayerPrefs.GetString ("AllDay"));
	}

	[Fact]
	public void ProbabilityIsTrueOnPercentOfAHundredRolls () {
		var bridge = UIData._Instance;
		Assert.Contains (true, Enumerable.Range (0, 3000).Select (i => bridge.Probability (1)));
		Assert.DoesNotContain (false, Enumerable.Range (0, 3000).Select (i => bridge.Probability (100)));
	}

	[Fact]
	public void ShareSendsTitleAndUrlToThePlugin () {
		Do ();
		SocialNetworks.ShareURL ("Race", "https://example.org/game");
		Assert.Contains ("com.myplugin.test.ShareClass CallStatic instance()", output.ToString ());
		// The plugin object is named class + ".instance"; its single argument is expected to hold
		// the title and the link on two lines.
		Assert.Contains ("com.myplugin.test.ShareClass.instance Call ShareOnClick(Race\nhttps://example.org/game)", output.ToString ());
	}
}
