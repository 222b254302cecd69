/*
 * Exercises versus mode, reached from the main menu's multi screen. It checks the FightVsInfo
 * singleton's bullet, health and cloak counters against UI text, textures and the device camera.
 * ToVersus opens the mode and confirms its root is active. Each fact then mixes clicks, sdk codes
 * and direct writes to the counters to reach edge states quickly, reading results back from the
 * same instance.
 */
using System;
using UnityEngine;
using Xunit;

public class VersusTests : GameTest
{
	/// <summary>
	/// Vs keeps its trailing slash so child paths concatenate; ToVersus trims it to test the root
	/// object itself.
	/// </summary>
	const string Vs = UI + "fightVs/";
	FightVsInfo Info { get { return FightVsInfo.GetInstance(); } }

	void ToVersus()
	{
		ToMenu();
		Do("click " + UI + "main/multi", "click " + UI + "multi/startVs");
		Assert.True(Active(Vs.TrimEnd('/')));
	}

	[Fact]
	public void J18_VersusShootsReloadsCloaksAndEndsAtZeroHealth()
	{
		ToVersus();
		// Starting counters are 50 bullets, 35 health and 30 cloak time.
		Assert.Equal(new float[] { 50, 35, 30 }, new[] { Info.bulletNum, Info.healthNumb, Info.hideTime });
		Assert.True(Get<deviceCam>(Vs + "ArCam").cameraTexture.isPlaying);
		// Fire point and camera are placed before the shot; the test then expects an arHit clone
		// and one bullet spent, 50 to 49.
		Go(Vs + "firePoint").transform.rotation = Quaternion.Euler(0, 90, 0);
		Go(Vs + "devCam").transform.position = new Vector3(10, 0, 0);
		Do("click " + Vs + "changeFight", "wait 0.2");
		Assert.Equal(49f, Info.bulletNum);
		Assert.NotNull(GameObject.Find("arHit(Clone)"));
		Assert.Equal("49", Text(Vs + "hud/bullets"));
		// An empty magazine makes the next fire show the reload tip instead of shooting; reloading
		// restores 50.
		Info.bulletNum = 0;
		Do("click " + Vs + "changeFight");
		Assert.Equal("Please use Game Gun shoot after reloading", Text(Vs + "bulletTip"));
		Do("click " + Vs + "changeBullet");
		Assert.Equal(50f, Info.bulletNum);

		// A lone sdk 8 leaves health at 35, while after sdk 88 it takes one point, 35 to 34.
		Do("sdk 8");
		Assert.Equal(35f, Info.healthNumb);
		Do("sdk 88", "sdk 8");
		Assert.Equal(34f, Info.healthNumb);
		Assert.Equal("AR_demage", Get<UITexture>(Vs + "demageShow").mainTexture.name);
		// With the cloak on, a hit is ignored and one second drains hideTime from 30 to about 29,
		// hence the 28.5 to 29.5 range.
		Do("sdk 4", "sdk 8", "wait 1");
		Assert.Equal(34f, Info.healthNumb);
		Assert.Equal("AR_yinshen2", Get<UISprite>(Vs + "hud/hide/icon").spriteName);
		Assert.InRange(Info.hideTime, 28.5f, 29.5f);
		Do("sdk 4");
		// A hit from 11 health shows the halfHealth overlay with glass4; a hit from 1 ends the
		// match, which returns to multi after 3 seconds with the camera stopped.
		Info.healthNumb = 11;
		Do("sdk 8");
		Assert.True(Get<UITexture>(Vs + "halfHealth").enabled);
		Assert.Equal("glass4", Get<UITexture>(Vs + "halfHealth").mainTexture.name);
		Info.healthNumb = 1;
		Do("sdk 8");
		Assert.True(Active(Vs + "gameover"));
		Do("wait 3.1");
		Assert.True(Active(UI + "multi"));
		Assert.False(Get<deviceCam>(Vs + "ArCam").cameraTexture.isPlaying);
	}

	[Fact]
	public void HeadsetNoticeShowsForFiveSeconds()
	{
		ToVersus();
		Do("sdk 88", "sdk 99");
		Assert.True(Active("UI/Camera/gunInsert"));
		Do("wait 5.1");
		Assert.False(Active("UI/Camera/gunInsert"));
	}

	[Fact]
	public void VersusCountersStopAtTheirEnds()
	{
		ToVersus();
		Assert.True(Info.SetHideState());
		Info.hideTime = 0.1f;
		Do("wait 0.3");
		Assert.False(Info.hideState);
		Assert.False(Info.SetHideState());
		// From 2 health the first hit returns true, while the hit reaching 0 and any later one
		// return false with health held at 0; one bullet allows exactly one true Shoot.
		Info.healthNumb = 2;
		Assert.True(Info.SubtractHealth());
		Assert.Equal("glass0", Get<UITexture>(Vs + "halfHealth").mainTexture.name);
		Assert.False(Info.SubtractHealth());
		Assert.False(Info.SubtractHealth());
		Assert.Equal(0f, Info.healthNumb);
		Info.bulletNum = 1;
		Assert.True(Info.Shoot());
		Assert.False(Info.Shoot());
	}

	[Fact]
	public void MenuPauseClosesTheCameraAndNoticeAndPausesTheSdk()
	{
		ToVersus();
		// Pausing must close the notice, stop the camera and set paused on the AnySDK user
		// instance.
		Do("sdk 88", "sdk 99", "click " + Vs + "pause");
		Assert.False(Active("UI/Camera/gunInsert"));
		Assert.False(Get<deviceCam>(Vs + "ArCam").cameraTexture.isPlaying);
		Assert.True(anysdk.AnySDKUser.getInstance().paused);
		Do("click " + Vs + "vsReturn");
		Assert.True(Active(UI + "multi"));
	}
}
