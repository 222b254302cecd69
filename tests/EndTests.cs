using System;
using System.IO;
using UnityEngine;
using Xunit;

public class EndTests : GameTest
{
	[Fact]
	public void J14_PauseStopsTimeShowsTheAdAndLeadsBackOrToARetry()
	{
		ToLevel(1);
		ReachAmbush();
		Do("click " + Fight + "pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Active(UI + "fight/pause"));
		Assert.Equal(1, anysdk.AnySDKAds.shown);
		Do("click " + UI + "fight/pause/backgame");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Active(Fight.TrimEnd('/')));
		Do("click " + Fight + "pause", "click " + UI + "fight/pause/retry", "wait 0.1");
		Assert.True(Active(UI + "load"));
		Do("wait 20");
		Assert.Equal("level1", Application.loadedLevelName);
		Do("click " + Fight + "pause", "click " + UI + "fight/pause/backmenu", "wait 0.1");
		Assert.Equal("main", Application.loadedLevelName);
		Assert.True(Active(UI + "main"));
		Do("key Escape");
		Assert.True(Engine.HasQuit);
		Assert.Contains("coin_number", File.ReadAllText(PlayerPrefs.FilePath));
	}

	[Fact]
	public void J15_AWinReportsPaysItsBracketOnceAndLeadsOn()
	{
		ToLevel(1);
		WinLevel();
		Do("wait 0.1");
		float seconds = FightReport.Instance.endTime - FightReport.Instance.beginTime;
		int bracket = seconds <= 200 ? 4 : seconds <= 300 ? 3 : seconds <= 400 ? 2 : seconds <= 600 ? 1 : 0;
		int[] coins = { 100, 200, 300, 500, 800 };
		Assert.Equal(((int)seconds) + " S", Text(UI + "fight/win/currentkill/fightTimeLabel"));
		Assert.Equal(coins[bracket].ToString(), Text(UI + "fight/win/currentPack/coinText"));
		Assert.Equal("zhanbao-con-" + "dcbas"[bracket], Get<UISprite>(UI + "fight/win/currentScore").spriteName);
		Assert.Equal("0.0%", Text(UI + "fight/win/currentkill/hitRateLabel"));
		int paid = Save.coin_number;
		Do("wait 1");
		Assert.Equal(paid, Save.coin_number);
		Assert.Equal(paid, PlayerPrefs.GetInt("coin_number"));
		FightReport r = FightReport.Instance;
		r.shootBulletCount = 20; r.hitCount = 7;
		Assert.Equal("35.0%", r.GetHitRate());
		r.beginTime = 0;
		foreach (var c in new[] { new { t = 150f, b = 4 }, new { t = 250f, b = 3 }, new { t = 599f, b = 1 }, new { t = 5000f, b = 0 } })
		{
			r.endTime = c.t;
			Assert.Equal(c.b, r.ReportLevel(true));
		}
		Do("click " + UI + "fight/win/nextSingle", "wait 0.1");
		Assert.Equal(2, GameData.CurrentGameId);
		Assert.True(Active(UI + "load"));
		Do("wait 20");
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.Equal(0, Nui.kill_enemy);
	}

	[Fact]
	public void TheLastLevelsBackButtonShowsTheEndPicture()
	{
		ToLevel(5);
		WinLevel();
		Do("wait 0.1");
		Assert.False(Active(UI + "fight/win/nextSingle"));
		Do("click " + UI + "fight/win/backmenu");
		Assert.True(Active("UI/Camera/endPic"));
		Assert.Equal("ending", Get<UITexture>("UI/Camera/endPic").mainTexture.name);
	}

	[Fact]
	public void J16_ALossOffersTheLevelBundleThenReportsAndPays()
	{
		ToLevel(1);
		DieAtAmbush();
		Do("click " + UI + "fight/dead/giveup", "wait 0.6");
		Assert.True(Active(UI + "fight/lost/hardwarePage"));
		Do("click " + UI + "fight/lost/hardwarePage/BuyHardware");
		Assert.Single(Engine.OpenedUrls);
		Do("click " + UI + "fight/lost/hardwarePage/backBuyHardware");
		Assert.Equal("Grenade x3 + Revival Kit x1 + Armor x10", Text(UI + "fight/lost/buyGunPage/weaponName"));
		Assert.Equal("35", Text(UI + "fight/lost/buyGunPage/costDiamond"));
		Do("click " + UI + "fight/lost/buyGunPage/BuyGun");
		Assert.True(Active(UI + "fight/lost/chargePage"));
		Assert.Equal("Current Diamonds:0", Text(UI + "fight/lost/chargePage/DiamondsLabel"));
		Do("click " + UI + "fight/lost/chargePage/backBuyGunPage");
		Save.diamond_number = 40;
		Do("click " + UI + "fight/lost/buyGunPage/BuyGun");
		Assert.Equal(new[] { 1, 5, 1, 10 }, new[] { Have(12), Have(6), Have(7), Have(8) });
		Assert.Equal(5, Save.diamond_number);
		int coins = Save.coin_number;
		Do("click " + UI + "fight/lost/buySuccessPage/backRecommendBuySuccess");
		Assert.True(Active(UI + "fight/lost/Lostground"));
		Assert.Equal(coins + 200, Save.coin_number);
		Assert.Equal(coins + 200, PlayerPrefs.GetInt("coin_number"));
		Do("click " + UI + "fight/lost/Lostground/backmenu", "wait 0.1");
		Assert.True(Active(UI + "single"));
	}

	[Fact]
	public void WithTheGunInALossOffersTheBundleAtOnce()
	{
		ToLevel(2, true);
		DieAtAmbush();
		Do("click " + UI + "fight/dead/reborn", "wait 0.6");
		Assert.True(Active(UI + "fight/lost/buyGunPage"));
		Assert.Equal("90", Text(UI + "fight/lost/buyGunPage/costDiamond"));
	}
}
