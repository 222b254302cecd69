using UnityEngine;

/// <summary>
/// Game-wide state kept across scene loads: the current level, the screen to show after loading main, and the
/// keys and texts several scripts share.
/// </summary>
public class GameData
{
	public static int CurrentGameId = 1;
	public static game_sence NextScene = game_sence.main;
	public static bool Loading = false;

	public const string TuorialGunComplete = "TuorialGunComplete";
	public const string TuorialBtnComplete = "TuorialBtnComplete";

	public class STR
	{
		//复活包进度提示
		public static string[] fuhuobao = new string[] {
			"Full health: health kit stored, 1/3 toward a Revival Kit",
			"Full health: health kit stored, 2/3 toward a Revival Kit",
			"You got a Revival Kit!"};
	}

	private static GameData _instance;
	public static GameData GetInstance()
	{
		if (_instance == null)
		{
			_instance = new GameData();
		}
		return _instance;
	}

	/// <summary>
	/// The level scene of CurrentGameId: level 1 is "level1".
	/// </summary>
	public string GetLevelName()
	{
		return "level" + CurrentGameId;
	}

	/// <summary>
	/// A random index in [min, max), another than last when the range holds more than one.
	/// </summary>
	public static int RandomValue(int last, int min, int max)
	{
		int value = Random.Range(min, max);
		while (max - min > 1 && value == last)
		{
			value = Random.Range(min, max);
		}
		return value;
	}
}
