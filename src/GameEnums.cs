//界面、战斗界面、玩家状态与拾取物的种类

/// <summary>
/// Screens of the menu root; each panel under the UI camera is named after one of these.
/// </summary>
public enum game_sence
{
	before,
	main,
	single,
	multi,
	fight,
	fightVs,
	load,
	loading
}

/// <summary>
/// Pages of the fight panel, named after these values.
/// </summary>
public enum fight_sence
{
	fight,
	pause,
	dead,
	win,
	lost,
	story,
	tip
}

public enum player_state
{
	none,
	wait,
	move,
	adapt,
	fire,
	story,
	tip,
	dead,
	lost,
	win
}

public enum pick_kind
{
	blood,
	hide,
	reborn,
	skill
}
