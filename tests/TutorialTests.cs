/*
 * Drives the new-player tutorial through scripted input and checks its step counter, rewards and
 * pause behaviour. ToFirstTip brings each test to level 1 and dismisses the opening tip, which
 * holds Time.timeScale at 0 until input resumes it. The facts then read TuorialId on the
 * NewPlayerTuorial under UI/Camera after each action.
 */
using System;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	NewPlayerTuorial Tuorial { get { return Get<NewPlayerTuorial>("UI/Camera"); } }

	/// <summary>
	/// The gun flag goes to ToLevel and also chooses whether the tip is dismissed by an sdk code or
	/// a mouse click, so both tracks share one entry path.
	/// </summary>
	void ToFirstTip(bool gun)
	{
		ToLevel(1, gun, false);
		Assert.True(WaitFor(() => Player.tiping, 10));
		Do("wait 0.1");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Enemies ahead! Shoot them down.", Text(UI + "fight/tip/currentTip/tipText"));
		Do(gun ? "sdk 1" : "mouse 0", "wait 0.1");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void J17_ButtonTrackStepsOnlyOnItsActionLendsAGunAndPaysOnce()
	{
		ToFirstTip(false);
		Assert.Equal("tuorialBtn0", Get<UITexture>("UI/Camera/tuorialTexture2").mainTexture.name);
		Assert.Equal(1, Have(1));
		// A click on the wrong button leaves the step at 0; only the expected control advances it.
		Do("click " + Fight + "changeBullet");
		Assert.Equal(0, Tuorial.TuorialId);
		Do("press " + Fight + "changeFight", "release " + Fight + "changeFight");
		Assert.Equal(1, Tuorial.TuorialId);
		Do("click " + Fight + "changeSkill", "click " + Fight + "changeBullet", "click " + Fight + "changeGun");
		Assert.Equal(4, Tuorial.TuorialId);
		Assert.True(WaitFor(() => !Player.Invincible, 10));
		int coins = Save.coin_number;
		// Paying once is checked as a 500-coin rise plus the completion flag stored in
		// PlayerPrefs.
		Do("click " + Fight + "changeHide");
		Assert.Equal(coins + 500, Save.coin_number);
		Assert.Equal(1, PlayerPrefs.GetInt(GameData.TuorialBtnComplete));
		Assert.Equal("reward_one", Get<UITexture>("UI/Camera/tuorialReward").mainTexture.name);
		// Waiting past four seconds checks that Have(1) drops back to 0 and the reward banner is
		// hidden.
		Do("wait 4.1");
		Assert.Equal(0, Have(1));
		Assert.False(Active("UI/Camera/tuorialReward"));
	}

	[Fact]
	public void GunTrackStepsOnGunCodesAndPaysTheGunReward()
	{
		ToFirstTip(true);
		Assert.Equal("tuorialGun0", Get<UITexture>("UI/Camera/tuorialTexture").mainTexture.name);
		Do("sdk 2");
		Assert.Equal(0, Tuorial.TuorialId);
		Do("sdk 1");
		Assert.Equal(1, Tuorial.TuorialId);
		// Each of these four codes advances the step, taking it from 1 to 5.
		Do("sdk 7", "sdk 2", "sdk 3", "sdk 4");
		Assert.Equal(5, Tuorial.TuorialId);
		Do("sdk 99");
		Assert.Equal("InsertGun", Get<UITexture>("UI/Camera/insertGun").mainTexture.name);
		int coins = Save.coin_number, diamonds = Save.diamond_number;
		Do("sdk 88", "sdk 5");
		Assert.Equal(coins + 5000, Save.coin_number);
		Assert.Equal(diamonds + 70, Save.diamond_number);
		Assert.Equal(6, Tuorial.TuorialId);

		// Replaying level 1 checks that a finished tutorial stays at step 6 and shows no tip at
		// the ambush.
		Commands.Start();
		Do("click " + UI + "before/enter", "sdk 88");
		StartLevel(1);
		ReachAmbush();
		Assert.False(Player.tiping);
		Assert.Equal(6, Tuorial.TuorialId);
	}
}
