using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests : GameTest
{
	[Fact]
	public void J9_TheRouteArmsEachPointAndTheLastPointWins()
	{
		ToLevel(1);
		Assert.Equal("story23", Get<AudioSource>("UI/storySound").clip.name);
		ReachAmbush();
		Assert.Equal(Vector3.zero, Go("T0").transform.position);
		Assert.NotNull(GameObject.Find("pickup(Clone)"));
		Assert.True(WaitFor(() => GameObject.FindGameObjectsWithTag("Enemy").Length == 2, 3));
		Assert.True(FightUntil(() => Player.player_route == 2, 40));
		Do("wait 0.1");
		Assert.Equal("The road ahead is guarded by a tower.", Text(UI + "fight/story/currentStory/storyText"));
		Do("mouse 0");
		Assert.True(WaitFor(() => Player.player_route == 3, 20));
		Assert.True(WaitFor(() => Active("FinishTips/tip"), 20));
		Assert.Equal("The BOSS is going to appear!!!", Text("FinishTips/tip"));
		Assert.True(FightUntil(() => Go("T3/finishEffect/fx").activeSelf, 60));
		Assert.Equal("Mission complete!", Text("FinishTips/tip"));
		Target end = Go("T3").GetComponent<Target>();
		Assert.Null(end.spawnBoss);
		Assert.Equal(0, end.specialCount);
		Assert.False(Go("T3/suotou").activeSelf);
		Assert.Equal("lockBreak", Go("T3/suotou").GetComponent<AudioSource>().lastOneShot.name);
		Assert.True(WaitFor(() => Player.current_state == player_state.win, 20));
		Assert.Equal(1, Save.have_level_list[1]);
	}

	[Fact]
	public void AStoryAndATipTogetherBothReturnToTheFight()
	{
		ToLevel(1);
		ReachAmbush();
		Player.storying = Player.tiping = true;
		Do("wait 0.1", "mouse 0", "wait 0.1");
		Assert.Equal(player_state.fire, Player.current_state);
		Assert.Equal(fight_sence.fight, Demo.current_fight_sence);
	}

	[Fact]
	public void ATowerPointWithOneSpotTakesEveryTower()
	{
		ToMenu();
		GameObject point = new GameObject("T9");
		point.AddComponent<MeshRenderer>();
		GameObject spot = new GameObject("spot");
		spot.tag = "pick";
		spot.AddComponent<MeshRenderer>();
		spot.transform.parent = point.transform;
		Target t = point.AddComponent<Target>();
		t.current_kind = Target.target_kind.point;
		t.tower_object = new GameObject("tower");
		t.All_tower_number = 2;
		t.CreatePick();
		Assert.Equal(0, t.All_tower_number);
	}

	[Fact]
	public void ARespawnBlockedAtTheStartUsesOneKit()
	{
		ToLevel(1);
		ReachAmbush();
		SetHave(7, 2);
		GameObject block = new GameObject("block");
		block.layer = 28;
		block.AddComponent<BoxCollider>();
		Do("wait 0.05");
		Player.Respawn();
		Do("wait 3.1");
		UnityEngine.Object.Destroy(block);
		Do("wait 3.1");
		Assert.Equal(1, Have(7));
	}

	[Fact]
	public void ShotsAndGrenadesAtTheOpenSkyGoStraightAhead()
	{
		ToLevel(1);
		ReachAmbush();
		GameObject sky = new GameObject("sky");
		sky.transform.position = Player.transform.position + new Vector3(0, 100, 0);
		Do("aim sky", "key T", "wait 0.05");
		Transform shot = GameObject.Find("bullet1(Clone)").transform;
		Vector3 from = shot.position;
		Do("wait 0.05");
		Assert.True(shot.position.y > from.y);
		Go("player/pointer").transform.rotation = Quaternion.Euler(-60, 0, 0);
		Do("key Q");
		Assert.True(GameObject.FindObjectsOfType<Rigidbody>().All(r => r.velocity.y > 0));
	}

	[Fact]
	public void J10_AShotSpendsABulletAndKillsWhatTheCameraAimsAt()
	{
		ToLevel(1);
		ReachAmbush();
		Assert.True(WaitFor(() => GameObject.FindGameObjectWithTag("Enemy") != null, 3));
		GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
		Do("aim " + enemy.name, "key T", "wait 0.05");
		Assert.Equal(29, Player.bullet_now);
		Assert.NotNull(GameObject.Find("bullet1(Clone)"));
		Assert.Equal("gun0", Player.audio.clip.name);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<HUDText>(), h => h.entries.Any(e => e.text == "-2"));
		Do("wait 0.3");
		Assert.Equal(1, Player.kill_enemy);
		Assert.Equal(1, Nui.kill_enemy);
		Assert.NotNull(GameObject.Find("deathEffect(Clone)"));
		Assert.Equal("enemyDeath", GameObject.Find("AudioPlay").GetComponent<AudioSource>().lastOneShot.name);
		Do("wait 0.5");
		Assert.True(enemy == null);
		Do("press " + Fight + "changeFight");
		Go(Fight + "changeFight").SendMessage("OnPress", false);
		Do("wait 0.2");
		Assert.False(Demo.m_Demo.PlayerEventHandler.Attack.Active);
	}

	[Fact]
	public void GunTriggerFiresABriefBurstAndALightningGunCountsItsShots()
	{
		ToLevel(1, true);
		ReachAmbush();
		SetHave(2, 1);
		Do("sdk 3");
		Assert.Equal("icon1003", Player.item_gun_icon.name);
		Do("sdk 1", "wait 0.5");
		Assert.InRange(Player.bullet_now, 27, 29);
		Assert.False(Demo.m_Demo.PlayerEventHandler.Attack.Active);
		Assert.Equal(30 - Player.bullet_now, FightReport.Instance.shootBulletCount);
	}

	[Fact]
	public void J11_KeysReloadSwitchThrowCloakAndZoom()
	{
		ToLevel(1);
		ReachAmbush();
		Player.bullet_now = 5;
		Do("key W");
		Assert.Equal(30, Player.bullet_now);
		Do("key Q");
		Assert.Equal(1, Have(6));
		Assert.NotNull(GameObject.Find("grenade(Clone)"));
		Do("wait 2.1");
		Assert.NotNull(GameObject.Find("explosion(Clone)"));
		SetHave(3, 1);
		Do("key E");
		Assert.Equal(5, Player.weapon_attack);
		Assert.Equal(5f, prefabsHitscan().Damage);
		Do("key Y");
		Assert.Equal(1, Have(11));
		Assert.True(Player.Invincible);
		Assert.Equal(20, Player.hide_item_number);
		Do("key Z");
		Assert.Equal(30f, Camera.main.fieldOfView);
		Do("send Demo sdk_comm 5", "send Demo sdk_comm 5");
		Assert.Equal(60f, Camera.main.fieldOfView);
		Player.ShakeCamera();
		Do("wait 0.5");
		Assert.NotNull(Camera.main.GetComponent<iTween>());
		Do("wait 0.6");
		Assert.Null(Camera.main.GetComponent<iTween>());
	}

	static vp_HitscanBullet prefabsHitscan() { return Commands.Find("UI/prefabs/hitscan").GetComponent<vp_HitscanBullet>(); }

	[Fact]
	public void CloakButtonIsRefusedWhileInvincible()
	{
		ToLevel(1);
		ReachAmbush();
		Do("click " + Fight + "changeHide");
		Assert.Equal(2, Have(11));
		Assert.True(WaitFor(() => !Player.Invincible, 10));
		Do("click " + Fight + "changeHide", "wait 0.05");
		Assert.Equal(1, Have(11));
		Assert.Equal("fight-fen2", Get<UISprite>(Fight + "changeHide/Animation/SlicedSprite").spriteName);
	}

	[Fact]
	public void HoldOnAnIPhonePulsesTheFieldOfView()
	{
		Environment.SetEnvironmentVariable("GAME_PLATFORM", "IPhonePlayer");
		ToLevel(2, true);
		ReachAmbush();
		Do("sdk 5", "wait 0.2");
		Assert.Equal(30f, Camera.main.fieldOfView, 0);
		Do("wait 0.3");
		Assert.Equal(60f, Camera.main.fieldOfView, 0);
	}

	[Fact]
	public void J12_EnemiesShootTheHeroDeadAndAKitRevivesHim()
	{
		ToLevel(1);
		ReachAmbush();
		Assert.Equal(50f, Player.m_CurrentHealth);
		Assert.True(WaitFor(() => Player.m_CurrentHealth < 50f, 20));
		Assert.True(WaitFor(() => Time.timeScale == 0f, 60));
		Assert.Equal("You are DEAD!", Text(Fight + "deadTip"));
		Do("wait 3.2");
		Assert.True(WaitFor(() => Active(UI + "fight/dead"), 2));
		SetHave(7, 1);
		Do("wait 0.05", "click " + UI + "fight/dead/reborn");
		Assert.Equal(50f, Player.m_CurrentHealth);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, Have(7));
		Assert.True(Active(Fight.TrimEnd('/')));
	}

	[Fact]
	public void DamageGoesThroughInvincibilityArmorAndStockBeforeHealth()
	{
		ToLevel(1);
		ReachAmbush();
		playerAIController p = Player;
		p.Damage(10);
		Assert.Equal(50f, p.m_CurrentHealth);
		p.Invincible = false;
		p.armor_now = 5; p.armor_max = 100;
		p.Damage(20);
		Assert.Equal(-15f, p.armor_now);
		Assert.Equal(50f, p.m_CurrentHealth);
		SetHave(8, 1);
		p.Damage(3);
		Assert.Equal(97f, p.armor_now);
		Assert.Equal(0, Have(8));
		p.armor_now = 0;
		p.Damage(3);
		Assert.Equal(47f, p.m_CurrentHealth);
		Assert.Equal("0", Nui.armorLabel.text);
	}

	[Fact]
	public void J13_AShotPickupGrantsItsKind()
	{
		ToLevel(1);
		ReachAmbush();
		pick item = GameObject.Find("pickup(Clone)").GetComponent<pick>();
		pick_kind kind = item.current_kind;
		int hide = Have(11), grenades = Have(6);
		Assert.NotEqual("", item.GetTipLabel().text);
		Quaternion turned = item.transform.rotation;
		Do("wait 0.2");
		Assert.NotEqual(turned, item.transform.rotation);
		Do("aim pickup(Clone)", "key T", "wait 0.2");
		Assert.False(item.gameObject.activeSelf);
		if (kind == pick_kind.blood) Assert.Equal("1/3", Nui.relifeCount.text);
		if (kind == pick_kind.hide) Assert.Equal(hide + 1, Have(11));
		if (kind == pick_kind.skill) Assert.Equal(grenades + 1, Have(6));
		if (kind == pick_kind.reborn) Assert.Equal(200f, Player.armor_now);
		Assert.Equal(1, FightReport.Instance.hitCount);
	}

	[Fact]
	public void PickupsHealStoreKitsWearOrStockArmor()
	{
		ToLevel(1);
		ReachAmbush();
		playerAIController p = Player;
		p.add_pick(pick_kind.blood);
		Assert.Equal(GameData.STR.fuhuobao[0], Nui.relifeTip.text);
		p.add_pick(pick_kind.blood);
		Assert.Equal("2/3", Nui.relifeCount.text);
		p.add_pick(pick_kind.blood);
		Assert.Equal(1, Have(7));
		Assert.Equal(GameData.STR.fuhuobao[2], Nui.relifeTip.text);
		p.m_CurrentHealth = 10;
		p.add_pick(pick_kind.blood);
		Assert.Equal(50f, p.m_CurrentHealth);
		p.add_pick(pick_kind.reborn, 300);
		Assert.Equal(300f, p.armor_now);
		p.add_pick(pick_kind.reborn, 300);
		Assert.Equal(1, Have(8));
		p.add_pick(pick_kind.hide);
		Assert.Equal(30, p.hide_item_number);
	}
}
