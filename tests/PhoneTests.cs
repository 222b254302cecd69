using System;
using UnityEngine;
using Xunit;

public class PhoneTests : GameTest
{
	[Fact]
	public void J19_GunCodesWaitFor88AndStopAgainAt99InAFight()
	{
		ToLevel(1);
		ReachAmbush();
		Assert.True(Active(Fight + "changeFight"));
		Player.bullet_now = 3;
		Do("sdk 2");
		Assert.Equal(3, Player.bullet_now);
		Do("sdk 88", "sdk 2", "wait 0.1");
		Assert.Equal(30, Player.bullet_now);
		Assert.False(Active(Fight + "changeFight"));
		Player.bullet_now = 3;
		Do("key Alpha2");
		Assert.Equal(30, Player.bullet_now);
		Player.bullet_now = 3;
		Do("mouse 1");
		Assert.Equal(30, Player.bullet_now);
		Do("sdk 99");
		Player.bullet_now = 3;
		Do("sdk 2", "key Alpha2");
		Assert.Equal(3, Player.bullet_now);
	}

	[Fact]
	public void ThePhoneSetsTheVersionAndClearsSaves()
	{
		ToMenu();
		Do("send UI SetAppVersion 1.2.0");
		Assert.Equal("V1.2.0", Text(UI + "main/version"));
		Do("send UI DeletePlayerPrefs");
		Assert.True(PlayerPrefs.HasKey("coin_number"));
		Do("send UI DeletePlayerPrefs yes");
		Assert.False(PlayerPrefs.HasKey("coin_number"));
	}

	[Fact]
	public void J20_TheCameraFollowsThePhoneAndShotsStartFromItsOriginWithoutRoll()
	{
		ToLevel(1);
		ReachAmbush();
		Engine.SetGyro(Quaternion.Euler(10, 20, 30));
		Do("wait 0.05");
		Transform cam = Camera.main.transform;
		Transform origin = UnityEngine.Object.FindObjectOfType<OnlyForGyro>().transform;
		Assert.Equal((Quaternion.Euler(10, 20, 30) * new Quaternion(0, 0, 1, 0)).eulerAngles, cam.localEulerAngles);
		Assert.Equal(cam.localEulerAngles.x, origin.localEulerAngles.x, 3);
		Assert.Equal(cam.localEulerAngles.y, origin.localEulerAngles.y, 3);
		Assert.Equal(0f, origin.localEulerAngles.z, 3);
		Do("aim T3", "key T", "wait 0.1");
		Assert.Equal(origin.position, GameObject.Find("bullet1(Clone)").GetComponent<bullet>().start_position);
		Assert.True(Vector3.Dot(cam.forward, (Go("T3").transform.position - cam.position).normalized) > 0.999f);
	}

	[Fact]
	public void GyroscopeTestFollowsOnlyBetweenOpenAndClose()
	{
		ToMenu();
		Do("click " + UI + "main/multi", "click " + UI + "multi/startVs");
		GyroscopeTest g = UnityEngine.Object.FindObjectOfType<GyroscopeTest>();
		Quaternion before = g.transform.localRotation;
		Engine.SetGyro(Quaternion.Euler(0, 40, 0));
		Do("wait 0.05");
		Assert.Equal(before, g.transform.localRotation);
		g.SendMessage("open_gyro");
		Do("wait 0.05");
		Assert.Equal(Quaternion.Euler(0, 40, 0) * new Quaternion(0, 0, 1, 0), g.transform.localRotation);
		g.SendMessage("close_gyro");
		Engine.SetGyro(Quaternion.Euler(0, 80, 0));
		Do("wait 0.05");
		Assert.Equal(Quaternion.Euler(0, 40, 0) * new Quaternion(0, 0, 1, 0), g.transform.localRotation);
	}
}
