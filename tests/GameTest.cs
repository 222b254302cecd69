using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game the way the README's start command does, with its saved progress in a temp file,
/// and drives it with the host's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected const string UI = "UI/Camera/Anchor/";
	protected const string Fight = UI + "fight/fight/";
	protected readonly List<string> printed = new List<string>();
	readonly string prefsFile = Path.Combine(Path.GetTempPath(), "game-prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_PREFS", prefsFile);
		Environment.SetEnvironmentVariable("GAME_PLATFORM", null);
		Engine.Log = s => printed.Add(s);
		Commands.Print = s => printed.Add(s);
	}

	public void Dispose() { File.Delete(prefsFile); }

	/// <summary>Starts the game with the given progress already saved.</summary>
	protected void Launch(Action saved = null)
	{
		PlayerPrefs.DeleteAll();
		if (saved != null) saved();
		PlayerPrefs.Save();
		Commands.Start();
	}

	/// <summary>Today's bonus is already claimed, so the menu takes touches.</summary>
	protected static void BonusClaimed()
	{
		PlayerPrefs.SetString("Date", DateTime.Now.ToString());
		PlayerPrefs.SetInt("getBonus", 1);
		PlayerPrefs.SetInt("continuousLoginDay", 1);
	}

	protected void ToMenu(Action saved = null)
	{
		Launch(() => { BonusClaimed(); if (saved != null) saved(); });
		Do("click " + UI + "before/enter");
	}

	/// <summary>Through mission select and the loading screen into a level.</summary>
	protected void ToLevel(int id, bool gun = false, bool tutorialDone = true)
	{
		ToMenu(() => {
			if (tutorialDone) PlayerPrefs.SetInt(GameData.TuorialBtnComplete, 1);
			if (tutorialDone) PlayerPrefs.SetInt(GameData.TuorialGunComplete, 1);
		});
		if (gun) Do("sdk 88");
		StartLevel(id);
	}

	/// <summary>From the menu through mission select and the loading screen, the level opened first.</summary>
	protected void StartLevel(int id)
	{
		for (int i = 0; i < id; i++) Save.have_level_list[i] = 1;
		UnityEngine.Random.InitState(id);
		Do("click " + UI + "main/single", "click " + UI + "single/level" + id + "/map", "click " + UI + "single/start", "wait 20");
		Assert.Equal("level" + id, Application.loadedLevelName);
	}

	protected void Do(params string[] lines) { foreach (string l in lines) Commands.Run(l); }
	protected GameObject Go(string path) { return Commands.Find(path); }
	protected T Get<T>(string path) { return Go(path).GetComponent<T>(); }
	protected string Text(string path) { return Get<UILabel>(path).text; }
	protected SaveLoad Save { get { return Get<SaveLoad>("UI"); } }
	protected UpdateNUI Nui { get { return Get<UpdateNUI>("UI"); } }
	protected playerAIController Player { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<playerAIController>(); } }
	protected FPSDemoMain Demo { get { return FPSDemoMain.GetInstance(); } }
	protected int Have(int item) { return Save.have_shop_item[item].GetComponent<shop_item>().now_have; }
	protected void SetHave(int item, int count) { Save.have_shop_item[item].GetComponent<shop_item>().now_have = count; }
	protected bool Active(string path) { return Go(path).activeInHierarchy; }

	/// <summary>Plays the level's route to the win, shooting every enemy and the lock on the way.</summary>
	protected void WinLevel()
	{
		Assert.True(WaitFor(() => Player.current_state == player_state.fire, 10));
		Assert.True(FightUntil(() => Player.player_route == 2, 40));
		Do("mouse 0");
		Assert.True(WaitFor(() => Player.player_route == 3, 20));
		Assert.True(FightUntil(() => Player.current_state == player_state.win, 80));
	}

	protected void ReachAmbush()
	{
		Assert.True(WaitFor(() => Player.current_state == player_state.fire, 10));
	}

	/// <summary>Stands at the ambush without shooting until the enemies kill the player.</summary>
	protected void DieAtAmbush()
	{
		ReachAmbush();
		Assert.True(WaitFor(() => Time.timeScale == 0f, 60));
		// The death timer runs on a pool thread, which may start late.
		Do("wait 3.2");
		Assert.True(WaitFor(() => Demo.current_fight_sence == fight_sence.dead, 2));
	}

	protected static string PathOf(GameObject g)
	{
		return g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;
	}

	/// <summary>Runs game time until the condition holds, a quarter second at a time.</summary>
	protected bool WaitFor(Func<bool> condition, float seconds)
	{
		for (float t = 0; t < seconds; t += 0.25f)
		{
			if (condition()) return true;
			Do("wait 0.25");
		}
		return condition();
	}

	/// <summary>Holds the trigger and turns the phone at each enemy (or the open lock) until the condition holds.</summary>
	protected bool FightUntil(Func<bool> condition, float seconds)
	{
		Do("press " + Fight + "changeFight");
		bool done = WaitFor(() => {
			if (condition()) return true;
			if (Player.bullet_now < 3) Do("click " + Fight + "changeBullet");
			GameObject target = GameObject.FindGameObjectWithTag("Enemy");
			SuoTouManager lockBox = UnityEngine.Object.FindObjectOfType<SuoTouManager>();
			if (target == null && lockBox != null && lockBox.canBeAttack) target = lockBox.gameObject;
			if (target != null) Do("aim " + PathOf(target));
			return false;
		}, seconds);
		Do("release " + Fight + "changeFight");
		return done;
	}
}
