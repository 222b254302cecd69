using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest
{
	[Fact]
	public void J21_DoorsFloorsAirshipHostageAndEffectsDoTheirPart()
	{
		ToLevel(1);
		ReachAmbush();
		SetHave(8, 5);
		Go("Test").SetActive(true);
		Assert.Equal(2f, Time.timeScale);
		Go("Test").SetActive(false);
		Assert.Equal(1f, Time.timeScale);
		GameProperties.SArmorAttackMultiplier entry = GameProperties.ArmorAttackMatrix.Last();
		Assert.Equal(2f, entry.Multiplier);

		Do("aim airship", "key T");
		airship ship = Go("airship").GetComponent<airship>();
		Assert.True(WaitFor(() => ship.die, 5));
		Do("release " + Fight + "changeFight");
		Demo.m_Demo.PlayerEventHandler.Attack.TryStop(true);
		Func<int> bursts = () => GameObject.FindObjectsOfType<effect>().Count(e => Vector3.Distance(e.transform.position, ship.transform.position) < 4f);
		Assert.True(WaitFor(() => bursts() > 0, 5));
		Assert.True(WaitFor(() => !ship.gameObject.activeSelf, 6));
		Assert.True(WaitFor(() => bursts() == 0, 3));
		Assert.Equal(1, FightReport.Instance.hitCount);
		Assert.Equal(1, ship.GetComponent<AudioSource>().oneShots);
		GameObject tower = Go("tower_2");
		tower.SendMessage("Damage1", 1000f);
		Assert.True(WaitFor(() => !tower.activeSelf, 3));
		Assert.Equal("towerDeath", GameObject.Find("One shot audio").GetComponent<AudioSource>().clip.name);

		Assert.True(FightUntil(() => Player.player_route == 2, 40));
		Do("mouse 0");
		Assert.True(WaitFor(() => Go("door").GetComponent<Door>().open, 20));
		Assert.True(Go("door").GetComponent<Animation>().IsPlaying("open"));
		Assert.True(Go("door").GetComponent<AudioSource>().isPlaying);
		Assert.True(WaitFor(() => Go("floor").GetComponent<floor>().level == 2, 20));
		Assert.True(GameObject.Find("AudioPlay") == null);

		Assert.True(WaitFor(() => Player.player_route == 3, 20));
		hostage h = Go("hostage").GetComponent<hostage>();
		Assert.True(FightUntil(() => h.current_state == hostage.hostage_state.run, 60));
		Assert.True(WaitFor(() => h == null, 5));
	}

	[Fact]
	public void PointerThrowsAGrenadeOnQOrItsButton()
	{
		ToLevel(1);
		ReachAmbush();
		Do("key Q");
		Assert.Equal(2, GameObject.FindObjectsOfType<grenadeController>().Length);
		Do("mouse 0 700 700");
		Assert.Equal(3, GameObject.FindObjectsOfType<grenadeController>().Length);
		Assert.True(GameObject.FindObjectsOfType<Rigidbody>().All(r => r.velocity.magnitude > 1f));
	}

	[Fact]
	public void SaveLoadKeepsIntArraysAndSkipsEmptyOnes()
	{
		ToMenu();
		Assert.True(Save.SetIntArray("k", 3, 0, 12));
		Assert.Equal("3|0|12", PlayerPrefs.GetString("k"));
		Assert.Equal(new[] { 3, 0, 12 }, Save.GetIntArray("k"));
		Assert.False(Save.SetIntArray("k"));
		Assert.Equal("3|0|12", PlayerPrefs.GetString("k"));
		Assert.Empty(Save.GetIntArray("missing"));
	}

	[Fact]
	public void TheShopNeedsBothCurrenciesAndABalanceSpentToZeroIsSaved()
	{
		ToMenu();
		Save.coin_number = 100000;
		Do("click " + UI + "main/shop/list/slots/item_show#2", "click " + UI + "main/shop/confirm/buy");
		Assert.True(Active(UI + "main/shop/recharge"));
		Assert.Equal(0, Have(2));
		Assert.Equal(100000, Save.coin_number);

		Save.diamond_number = 50;
		Do("send UI OnApplicationFocus false", "click " + UI + "main/shop/recharge/backlist", "click " + UI + "main/shop/list/slots/item_show#2", "click " + UI + "main/shop/confirm/buy", "quit");
		Commands.Start();
		Assert.Equal(0, Save.diamond_number);
	}
}
