// The host's scenes: builds in code the objects a Unity scene would hold, with the names, child paths, tags
// and inspector values the scripts look up. "main" (index 0) holds the persistent UI root; level1..level5
// (indexes 1..5) hold the fight.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scenes holds static builders that the engine calls by scene name, plus two fields they share.
/// BuildMain must run before any level: it sets prefabs, and its call to BuildItems fills items.
/// BuildShop then reads items, and BuildLevel later looks up the bullet, grenade and effect
/// templates that BuildMain parented under the UI root's hidden prefabs object.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Follows the same chain BuildMain builds: the root "UI", its child "Camera", then "Anchor",
	/// then the "fight" panel. Commands.Find can resolve this path, and appending "/fight" reaches
	/// the page that BuildFight builds inside the panel.
	/// </summary>
	public const string Fight = "UI/Camera/Anchor/fight";
	/// <summary>
	/// The inactive holder for templates. BuildMain creates it under the UI root, and BuildLevel
	/// looks it up again from the tagged UI object. Effect and Bullet parent their objects here, so
	/// it must be set before either is called; with it null, Obj would make those objects top-level
	/// and active.
	/// </summary>
	static GameObject prefabs;

	public static void Register()
	{
		Engine.RegisterScene("main", BuildMain);
		for (int i = 1; i <= 5; i++)
		{
			// The copy is needed because a for loop shares one variable across iterations. Without
			// it, every delegate would capture the same i and see 6 once the loop ends, so all
			// five scenes would call BuildLevel(6).
			int id = i;
			Engine.RegisterScene("level" + id, delegate { BuildLevel(id); });
		}
	}

	// ---- building blocks ----

	public static Texture2D Tex(string name) { Texture2D t = new Texture2D(1, 1); t.name = name; return t; }
	/// <summary>
	/// Clips numbers its clips from zero: Clips("story", 31) yields story0 to story30. Texs does
	/// the same for textures, so Texs("mission", 6) yields mission0 to mission5.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip(name, 3f); }
	static AudioClip[] Clips(string name, int count)
	{
		AudioClip[] a = new AudioClip[count];
		for (int i = 0; i < count; i++) a[i] = Clip(name + i);
		return a;
	}
	static Texture[] Texs(string name, int count)
	{
		Texture[] a = new Texture[count];
		for (int i = 0; i < count; i++) a[i] = Tex(name + i);
		return a;
	}

	/// <summary>
	/// A parent of null leaves the object top-level. Building with active false hides the whole
	/// subtree: activeInHierarchy becomes false for every descendant, so Commands.Touch refuses
	/// them and Commands.Show skips them.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}
	/// <summary>
	/// Sets the position relative to the parent, not the world, and returns the same object so it
	/// can wrap Obj inline.
	/// </summary>
	static GameObject At(GameObject g, float x, float y, float z) { g.transform.localPosition = new Vector3(x, y, z); return g; }
	static UILabel Label(GameObject parent, string name, string text = "") { UILabel l = Obj(name, parent).AddComponent<UILabel>(); l.text = text; return l; }
	static UISprite Sprite(GameObject parent, string name, string sprite = "") { UISprite s = Obj(name, parent).AddComponent<UISprite>(); s.spriteName = sprite; return s; }
	static UITexture Picture(GameObject parent, string name, bool active = true) { return Obj(name, parent, active).AddComponent<UITexture>(); }
	static UISlider Slider(GameObject parent, string name) { return Obj(name, parent).AddComponent<UISlider>(); }
	/// <summary>
	/// Every widget meant to be clicked goes through here, because Commands.Touch only acts on an
	/// object that has an enabled collider.
	/// </summary>
	static GameObject Touchable(GameObject parent, string name) { GameObject g = Obj(name, parent); g.AddComponent<BoxCollider>(); return g; }
	static BtnClick Click(GameObject parent, string name) { return Touchable(parent, name).AddComponent<BtnClick>(); }
	static ButtonAction Action(GameObject parent, string name) { return Touchable(parent, name).AddComponent<ButtonAction>(); }
	/// <summary>
	/// The defaults give a button box index 0 and the fight_sence.fight state. Callers override box
	/// for the shop tabs and the confirm buttons, and override fight for the pause and give-up
	/// buttons.
	/// </summary>
	static handle_button Button(GameObject parent, string name, game_sence scene, GameObject target = null, int box = 0, fight_sence fight = fight_sence.fight)
	{
		handle_button b = Touchable(parent, name).AddComponent<handle_button>();
		b.this_sence = scene;
		b.target = target;
		b.this_box = box;
		b.fight_sence = fight;
		return b;
	}
	/// <summary>
	/// The requested component is returned only for chaining. Callers pass Transform when they need
	/// nothing back, and Bullet passes BoxCollider.
	/// </summary>
	static T Box<T>(GameObject g, Vector3 size, Vector3 center, bool trigger = false) where T : Component
	{
		BoxCollider c = g.AddComponent<BoxCollider>();
		c.size = size; c.center = center; c.isTrigger = trigger;
		return g.GetComponent<T>();
	}
	/// <summary>
	/// The effect lives under prefabs, so it stays inactive as a template. Its lifetime is stored
	/// on the effect component.
	/// </summary>
	static GameObject Effect(string name, float life)
	{
		GameObject g = Obj(name, prefabs);
		g.AddComponent<effect>().life_time = life;
		return g;
	}

	// ---- main: the persistent UI root ----

	static void BuildMain()
	{
		// When main is loaded again, the tagged UI root already exists. Returning here keeps a
		// second root from being built beside it.
		if (GameObject.FindGameObjectWithTag("UI") != null)
			return;
		GameObject ui = Obj("UI", null);
		ui.tag = "UI";
		ui.transform.position = new Vector3(0, -1000, 0);
		UpdateNUI nui = ui.AddComponent<UpdateNUI>();
		SaveLoad save = ui.AddComponent<SaveLoad>();
		SDKController sdk = ui.AddComponent<SDKController>();
		AnySDKControl control = ui.AddComponent<AnySDKControl>();
		// The chained assignment makes iap and control.iapPlugin the same component instance.
		// BuildMainMenu and BuildShop wire labels onto that instance later.
		control.userPlugin = ui.AddComponent<AnySDKUserPlugin>();
		AnySDKIAPPlugin iap = control.iapPlugin = ui.AddComponent<AnySDKIAPPlugin>();
		ui.AddComponent<AnySDKAdsPlugin>();
		LoginReward login = ui.AddComponent<LoginReward>();
		SoundSet sound = ui.AddComponent<SoundSet>();

		GameObject cam = Obj("Camera", ui);
		cam.AddComponent<Camera>();
		cam.AddComponent<UICamera>();
		NewPlayerTuorial tut = cam.AddComponent<NewPlayerTuorial>();
		GameObject anchor = Obj("Anchor", cam);
		// All eight panels hang directly under Anchor. Command paths therefore read like
		// UI/Camera/Anchor/single/start.
		GameObject before = Obj("before", anchor), main = Obj("main", anchor), single = Obj("single", anchor), multi = Obj("multi", anchor);
		GameObject fight = Obj("fight", anchor), fightVs = Obj("fightVs", anchor), load = Obj("load", anchor), loading = Obj("loading", anchor);

		GameObject story = Obj("storySound", ui);
		story.tag = "storySound";
		nui.playStorySound = story.AddComponent<AudioSource>();
		// Indexes 23 and 24 are also handed out below as the fight and choice background clips, so
		// they keep the names story23 and story24.
		nui.storySounds = Clips("story", 31);
		// the loading narrations (25 + level) last as long as the loading screen
		for (int i = 25; i < 31; i++) nui.storySounds[i].length = 20f;
		nui.fight_back = nui.storySounds[23];
		nui.choice_back = nui.storySounds[24];
		nui.load_list = Texs("mission", 6);
		nui.fight_sence_ui = fight;
		nui.load_sence_obj = load;
		nui.anchor_sence_ui = anchor;
		nui.mainUI = main;

		// This must come before BuildItems and the other builders, because Bullet, Effect and the
		// grenade template all parent under prefabs.
		prefabs = Obj("prefabs", ui, false);
		// Must run before BuildMainMenu, since BuildShop builds its tabs from the items array that
		// this call fills.
		BuildItems(ui, save);

		// tutorial pictures and notices over every panel
		tut.insertGun = Picture(cam, "insertGun", false).gameObject;
		// Every tutorial picture and notice starts inactive under the camera, so Show lists none
		// of them until the scripts switch them on.
		tut.TuorialTypeTexture = Picture(cam, "tuorialType", false).gameObject;
		tut.TuorialReward = Picture(cam, "tuorialReward", false).gameObject;
		tut.TuorialRewardTile = Obj("tuorialRewardTile", cam, false);
		tut.TuorialTexture = Picture(cam, "tuorialTexture", false).gameObject;
		tut.TuorialTexture2 = Picture(cam, "tuorialTexture2", false).gameObject;
		tut.TuorialTextures = Texs("tuorialGun", 6);
		tut.TuorialTextures2 = Texs("tuorialBtn", 5);
		sdk.gunInsertShow = Obj("gunInsert", cam, false);
		Label(sdk.gunInsertShow, "text", "Plug in the game gun");
		Click(sdk.gunInsertShow, "BackInsertGunBtn");
		// The end picture object gets a ShowEndMoviePic component, and the chained assignment
		// hands that component to the SDK controller.
		sdk.showEndPic = Picture(cam, "endPic", false).gameObject.AddComponent<ShowEndMoviePic>();
		sdk.showEndPic.endPic = Tex("ending");
		nui.m_movieTexture = Obj("movie", cam);
		nui.m_movieTexture.AddComponent<MMT.MobileMovieTexture>();

		// before: the splash
		Label(before, "title", "Touch to start");
		// The only splash button. It carries game_sence.main and has no target.
		Button(before, "enter", game_sence.main);

		// BuildSingle is given the load panel so its start button can target it. BuildVersus and
		// BuildFight receive the components they wire fields onto.
		BuildMainMenu(ui, main, nui, sdk, login, sound, iap);
		BuildSingle(single, load);
		BuildMulti(multi);
		BuildVersus(fightVs, sdk);
		BuildFight(fight, nui, iap);

		// load: the loading screen of a level
		handle_sence loader = load.AddComponent<handle_sence>();
		// The loading bar is a slider, so Show prints its value with two decimals. The light child
		// starts hidden.
		loader.bloodSlider = Slider(load, "slider").gameObject;
		loader.showLight = Obj("light", load, false);
		Picture(Obj("currentLoading", load), "back");
		Label(loading, "text", "Loading...");

		GameObject hudRoot = Obj("HudRoot", prefabs);
		hudRoot.AddComponent<HUDRoot>();
		// Registered under this resource path, so a lookup by that path resolves to this hidden
		// HUDRoot object.
		Resources.Register("UIPrefabs/HudRoot", hudRoot);
	}

	/// <summary>
	/// Eighteen entries filled by BuildItems: guns at 0 to 5, consumables at 6 to 11 and bundles at
	/// 12 to 17. BuildShop indexes into it directly, and BuildLevel reaches the same array through
	/// SaveLoad.have_shop_item.
	/// </summary>
	static GameObject[] items;

	/// <summary>
	/// The object is named "item" plus the id, the intro repeats the name and the icon is "icon"
	/// plus the id. For example, id 1002 gives item1002 with icon1002.
	/// </summary>
	static shop_item Item(GameObject parent, int id, string name, int coin, int diamond, int max, int attack = 0, int bullets = 0)
	{
		shop_item s = Obj("item" + id, parent).AddComponent<shop_item>();
		s.id = id; s.item_name = name; s.item_intro = name;
		s.cost_coin_number = coin; s.cost_diamond_number = diamond; s.max_have = max;
		s.base_attack = attack; s.bullet_number = bullets;
		s.item_icon = Tex("icon" + id);
		return s;
	}

	/// <summary>
	/// gunId is one-based: the gun at index i gets bullet i+1, and BuildLevel later finds "bullet1"
	/// by that name. A lightning bullet also gets one receiver child and a material.
	/// </summary>
	static GameObject Bullet(string name, int gunId, bool lightning)
	{
		GameObject b = Obj(name, prefabs);
		b.layer = 2;
		Box<BoxCollider>(b, Vector3.one * 0.2f, Vector3.zero);
		bullet script = b.AddComponent<bullet>();
		script.gunId = gunId;
		script.LightningEmitter = lightning;
		if (lightning)
		{
			LightningEmitter l = b.AddComponent<LightningEmitter>();
			l.lightningReceivers = new GameObject[] { Obj("receiver", b) };
			l.lightningMaterial = new Material();
		}
		return b;
	}

	/// <summary>The items every part shares: SaveLoad.have_shop_item 0..16, and the shop's own packs.</summary>
	static void BuildItems(GameObject ui, SaveLoad save)
	{
		// An active container under the UI root that holds every shop_item object.
		GameObject root = Obj("items", ui);
		// One grenade template, with its renderer off, is shared by the three throwable items
		// below. Its explosion effect lives under prefabs.
		GameObject grenade = Obj("grenade", prefabs);
		grenade.AddComponent<Rigidbody>();
		grenade.AddComponent<MeshRenderer>().enabled = false;
		grenade.AddComponent<grenadeController>().explodEffect = Effect("explosion", 1f);

		string[] guns = { "Light Gun", "Assault Rifle", "EMP Rifle", "Laser Rifle", "Storm Pulse Rifle", "3-Barrel Shotgun" };
		// These arrays run in parallel with guns by index. For example, i = 1 gives id 1002,
		// "Assault Rifle", 3000 coins, 0 diamonds, attack 3 and 40 bullets.
		int[] coins = { 0, 3000, 0, 0, 0, 0 }, diamonds = { 0, 0, 50, 70, 120, 170 }, attack = { 2, 3, 4, 5, 6, 8 }, bullets = { 30, 40, 30, 30, 40, 20 };
		items = new GameObject[18];
		for (int i = 0; i < 6; i++)
		{
			shop_item gun = Item(root, 1001 + i, guns[i], coins[i], diamonds[i], 1, attack[i], bullets[i]);
			// Only i == 2, the EMP Rifle with bullet3 and gunId 3, is built with a lightning
			// emitter.
			gun.bullet_mesh = Bullet("bullet" + (i + 1), i + 1, i == 2);
			items[i] = gun.gameObject;
		}
		string[] things = { "Grenade", "Revival Kit", "Armor", "Ion Grenade", "Plasma Grenade", "Invisible" };
		int[] thingCoins = { 200, 0, 500, 400, 600, 300 }, thingDiamonds = { 0, 10, 0, 0, 0, 0 };
		for (int i = 0; i < 6; i++)
		{
			// Consumables get ids 1007 to 1012, a cap of 99 and no attack or bullet count. Each
			// also gets a skill icon named after its id.
			shop_item s = Item(root, 1007 + i, things[i], thingCoins[i], thingDiamonds[i], 99);
			s.item_skill_icon = Tex("skill" + (1007 + i));
			// Indexes 0, 3 and 4 are the Grenade (1007), Ion Grenade (1010) and Plasma Grenade
			// (1011), and they throw the shared grenade template.
			if (i == 0 || i == 3 || i == 4) s.bullet_mesh = grenade;
			items[6 + i] = s.gameObject;
		}
		// Only items[8], the Armor (id 1009), has skill_index set.
		items[8].GetComponent<shop_item>().skill_index = 100;
		int[] skills = { 6, 6, 9, 9, 10, 10 };
		// Maps each gun to a throwable: guns 0 and 1 get items[6], the Grenade; guns 2 and 3 get
		// items[9], the Ion Grenade; guns 4 and 5 get items[10], the Plasma Grenade.
		for (int i = 0; i < 6; i++) items[i].GetComponent<shop_item>().skill_item = items[skills[i]];
		int[] bundleCost = { 35, 90, 120, 180, 280 };
		// Bundles 2001 to 2005 fill indexes 12 to 16, costing 35 to 280 diamonds in turn. The next
		// line adds 2006 at index 17 for 200.
		for (int i = 0; i < 5; i++) items[12 + i] = Item(root, 2001 + i, "Bundle " + (i + 1), 0, bundleCost[i], 99).gameObject;
		items[17] = Item(root, 2006, "Bundle 6", 0, 200, 99).gameObject;
		save.have_shop_item = items;
		// The owned counts run in parallel to the item array, so they also hold 18 entries. The
		// level list holds one entry for each of the five levels.
		save.have_item_list = new int[items.Length];
		save.have_level_list = new int[5];
	}

	static void BuildMainMenu(GameObject ui, GameObject main, UpdateNUI nui, SDKController sdk, LoginReward login, SoundSet sound, AnySDKIAPPlugin iap)
	{
		// The login reward script holds references to the main menu buttons. The multi button uses
		// ButtonAction instead of handle_button.
		login.singleBtn = Button(main, "single", game_sence.single).gameObject;
		login.aRBtn = Action(main, "multi").gameObject;
		login.shopBtn = Button(main, "shopBtn", game_sence.main).gameObject;
		login.setBtn = Button(main, "setBtn", game_sence.main).gameObject;
		sdk.versionLabel = Label(main, "version");

		// daily login bonus, privilege offer and its pages
		login.loginPage = Obj("login", main, false);
		// Eight day sprites, day1 to day8, each showing the sprite login-day1 to login-day8.
		login.rewardSprite = new UISprite[8];
		for (int i = 0; i < 8; i++) login.rewardSprite[i] = Sprite(login.loginPage, "day" + (i + 1), "login-day" + (i + 1));
		login.rewardData = new int[] { 100, 200, 300, 400, 500, 600, 1000 };
		Click(login.loginPage, "GetBonusSprite");
		login.privilegePage = Obj("privilege", main, false);
		WeaponPrivilege privilege = login.privilegePage.AddComponent<WeaponPrivilege>();
		privilege.currentDiamond = Label(login.privilegePage, "currentDiamond");
		privilege.costDiamond = Label(login.privilegePage, "costDiamond");
		privilege.weaponIcon = Picture(login.privilegePage, "weaponIcon");
		privilege.weaponIcons = Texs("privilege", 5);
		Click(login.privilegePage, "BuyPrivilegeBtn");
		Click(login.privilegePage, "BackPrivilegeBtn");
		login.buySuccessPage = Obj("privilegeSuccess", main, false);
		Click(login.buySuccessPage, "buySuccessBackBtn");
		login.chargePage = Obj("chargePage", main, false);
		// This charge page's diamond label goes to iap.currentDiamonds2. BuildShop later sets
		// iap.currentDiamonds to a separate label on the shop's recharge page.
		iap.currentDiamonds2 = ChargePage(login.chargePage).currentDiamonds;
		Click(login.chargePage, "backPrivilegeBtn");

		// settings and info
		GameObject set = Obj("set", main), info = Obj("info", main, false);
		// The volume labels start with this text, to be overwritten by SoundSet.
		sound.soundVolumeLabel = Label(set, "soundVolume", "10");
		sound.musicVolumeLabel = Label(set, "musicVolume", "1");
		foreach (string b in new[] { "addSound", "recSound", "addMusic", "recMusic" }) Button(set, b, game_sence.main);
		BtnClick infoBtn = Click(set, "InfoBtn"), infoBack = Click(info, "InfoBackBtn");
		// The chained assignments give both info buttons the same pair of panels. "info" starts
		// hidden while "set" starts shown.
		infoBtn.Setground = infoBack.Setground = set;
		infoBtn.InfoGround = infoBack.InfoGround = info;
		Label(info, "text", "How to play");

		BuildShop(main, iap);
	}

	/// <summary>
	/// Each charge page gets a BuyCtrl, two hidden fail labels and five buttons, charge1 to
	/// charge5, each tagged "buy".
	/// </summary>
	static BuyCtrl ChargePage(GameObject page)
	{
		BuyCtrl buy = page.AddComponent<BuyCtrl>();
		buy.buyFailTile = Label(page, "failTile", "Not enough money").gameObject;
		buy.buyFailLabel = Label(page, "failLabel", "Recharge diamonds?").gameObject;
		buy.currentDiamonds = Label(page, "currentDiamonds");
		buy.buyFailTile.SetActive(false);
		buy.buyFailLabel.SetActive(false);
		for (int i = 1; i <= 5; i++) Click(page, "charge" + i).tag = "buy";
		return buy;
	}

	static void BuildShop(GameObject main, AnySDKIAPPlugin iap)
	{
		GameObject shopGo = Obj("shop", main);
		shopGo.tag = "shop";
		handle_sence shop = shopGo.AddComponent<handle_sence>();
		shop.diamond_label = Label(shopGo, "diamonds").gameObject;
		shop.coin_label = Label(shopGo, "coins").gameObject;

		GameObject lists = Obj("lists", shopGo, false);
		// packIds and packCost run in parallel. For example, packs[0] is "Pack 1013" with object
		// name item1013, costs 10 diamonds and has a cap of 99.
		GameObject[] packs = new GameObject[11];
		int[] packIds = { 1013, 1107, 1307, 1308, 1508, 1109, 1509, 1112, 1512, 1510, 1511 };
		int[] packCost = { 10, 20, 8, 25, 40, 30, 18, 30, 18, 20, 40 };
		for (int i = 0; i < packIds.Length; i++) packs[i] = Item(lists, packIds[i], "Pack " + packIds[i], 0, packCost[i], 99).gameObject;
		// The three tabs mix shared items and packs: twelve entries for weapons and bundles, ten
		// for consumables and seven for skills. The shelves below get the same three arrays.
		GameObject[][] tabs = {
			new[] { items[0], items[1], items[2], items[3], items[4], items[5], items[12], items[13], items[14], items[15], items[16], items[17] },
			new[] { packs[0], items[6], packs[1], packs[2], items[7], packs[3], packs[4], items[8], packs[5], packs[6] },
			new[] { items[11], packs[7], packs[8], items[9], packs[9], items[10], packs[10] } };
		shop.Chick_list = new GameObject[3];
		shop.item_chick_list = new GameObject[3];
		// For each tab there is a check_list under the hidden "lists" object, plus a button at
		// tab0/item to tab2/item. The button targets the shop with box index i.
		for (int i = 0; i < 3; i++)
		{
			check_list list = Obj("list" + i, lists).AddComponent<check_list>();
			list.item_list = tabs[i];
			shop.Chick_list[i] = list.gameObject;
			GameObject tab = Button(Obj("tab" + i, shopGo), "item", game_sence.main, shopGo, i).gameObject;
			Sprite(Obj("Animation", tab), "checkShow");
			shop.item_chick_list[i] = tab;
		}
		load_shop shelves = shopGo.AddComponent<load_shop>();
		shelves.weapon_items = tabs[0]; shelves.item_items = tabs[1]; shelves.skill_items = tabs[2];

		shop.buy_sence = Obj("list", shopGo);
		GameObject slots = Obj("slots", shop.buy_sence);
		shop.item_parent = slots.transform;
		// All twelve slots share the name item_show. Commands.Find therefore needs item_show#0 to
		// item_show#11, which is the same numbering Show prints for siblings that share a name.
		for (int i = 0; i < 12; i++)
		{
			GameObject slot = Button(slots, "item_show", game_sence.main, shopGo).gameObject;
			foreach (string l in new[] { "name", "cost_coin", "cost_diamond", "yet", "demage", "intro", "have" }) Label(slot, l);
			Picture(slot, "icon");
			Picture(slot, "skill");
		}
		Sprite(shopGo, "hero", "zhujiao1").gameObject.AddComponent<shop_play>();
		GameObject chargeBtn = Touchable(shop.buy_sence, "charge");
		// This BuyCtrl gets no labels of its own. It borrows the recharge page's labels once
		// ChargePage has built them below.
		BuyCtrl open = chargeBtn.AddComponent<BuyCtrl>();

		shop.tip_sence = Obj("confirm", shopGo);
		shop.tip_number = Obj("number", shop.tip_sence);
		Label(shop.tip_number, "count");
		shop.tip_info = Obj("info", shop.tip_sence);
		Picture(shop.tip_info, "tips");
		GameObject cost = Obj("cost", shop.tip_info);
		Label(cost, "cost_coin");
		Label(cost, "cost_diamond");
		Label(shop.tip_info, "name");
		Label(shop.tip_info, "intro");
		Picture(shop.tip_info, "icon");
		// add, rec and buy carry box index 1, while backbuy keeps the default 0.
		foreach (string b in new[] { "add", "rec", "buy" }) Button(shop.tip_sence, b, game_sence.main, shopGo, 1);
		Button(shop.tip_sence, "backbuy", game_sence.main, shopGo);

		shop.charge_sence = Obj("recharge", shopGo);
		BuyCtrl recharge = ChargePage(shop.charge_sence);
		open.buyFailTile = recharge.buyFailTile;
		open.buyFailLabel = recharge.buyFailLabel;
		// The chained assignment makes the charge button and iap.currentDiamonds share this page's
		// diamond label.
		open.currentDiamonds = iap.currentDiamonds = recharge.currentDiamonds;
		Button(shop.charge_sence, "backlist", game_sence.main, shopGo);
		shop.succeed_sence = Obj("success", shopGo);
		Label(shop.succeed_sence, "text", "Purchase complete");
		// A second "backlist" sits under a different parent, so the paths stay distinct:
		// shop/recharge/backlist and shop/success/backlist.
		Button(shop.succeed_sence, "backlist", game_sence.main, shopGo);
	}

	static void BuildSingle(GameObject single, GameObject load)
	{
		handle_sence select = single.AddComponent<handle_sence>();
		select.diamond_label_s = Label(single, "diamonds").gameObject;
		select.coin_label_s = Label(single, "coins").gameObject;
		select.show_level_btn = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// Each level gets levelN/map with check_map_number N, from 1 to 5. Its "show" child is
			// stored in show_level_btn[N-1].
			handle_button map = Button(Obj("level" + (i + 1), single), "map", game_sence.single);
			map.check_map_number = i + 1;
			GameObject show = Obj("show", map.gameObject);
			show.AddComponent<UISprite>();
			Sprite(show, "level_number");
			Obj("level_back", show).AddComponent<UISlicedSprite>();
			select.show_level_btn[i] = show;
		}
		// The start button targets the load panel that BuildMain passed in.
		Button(single, "start", game_sence.load, load);
		Button(single, "back", game_sence.main);
		GameObject hint = Obj("hint", single, false);
		Label(hint, "text", "Clear the level before to open this one");
		// The three lock buttons share one hidden hint panel.
		for (int i = 1; i <= 3; i++) Click(single, "lock" + i).Hint = hint;
	}

	static void BuildMulti(GameObject multi)
	{
		// The versus menu uses ButtonAction buttons, apart from back, which returns to main.
		Action(multi, "startVs");
		Action(multi, "buygun");
		Action(multi, "start");
		Button(multi, "back", game_sence.main);
	}

	static void BuildVersus(GameObject vs, SDKController sdk)
	{
		deviceCam ar = Obj("ArCam", vs).AddComponent<deviceCam>();
		// The component's tag is set, and that tags its object.
		ar.tag = "ArCam";
		ar.camMat = new Material();
		GameObject gyro = Obj("gyroCam", vs);
		// Camera.main picks a camera tagged MainCamera, so Commands.Aim can use this one while the
		// versus panel is active. In a level, the FPSCamera carries the same tag.
		gyro.tag = "MainCamera";
		gyro.AddComponent<Camera>();
		gyro.AddComponent<GyroscopeTest>();
		// A 4-unit box collider placed 10 units ahead on z. The Transform returned is discarded.
		Box<Transform>(At(Obj("devCam", vs), 0, 0, 10), new Vector3(4, 4, 4), Vector3.zero);
		sdk.firePoint = Obj("firePoint", vs).transform;
		sdk.playArSound = Obj("arSound", vs).AddComponent<AudioSource>();
		sdk.arSounds = Clips("ar", 8);
		GameObject hit = Effect("arHit", 1f);
		GameObject shot = Obj("arBullet", prefabs);
		// The shot's box is a trigger, and BulletAction and the SDK controller point at the same
		// hit effect.
		Box<Transform>(shot, Vector3.one * 0.5f, Vector3.zero, true);
		shot.AddComponent<BulletAction>().effectGo = hit.transform;
		sdk.bulletGo = shot.transform;
		sdk.effectGo = hit.transform;

		UpdateUIData hud = Obj("hud", vs).AddComponent<UpdateUIData>();
		hud.bulletGo = Label(hud.gameObject, "bullets").transform;
		hud.HealthGo = Obj("health", hud.gameObject).transform;
		Sprite(hud.HealthGo.gameObject, "bar");
		Label(hud.HealthGo.gameObject, "value");
		hud.hideGo = Obj("hide", hud.gameObject).transform;
		Sprite(hud.hideGo.gameObject, "icon");
		Label(hud.hideGo.gameObject, "time");
		DemageShow show = Picture(vs, "demageShow").gameObject.AddComponent<DemageShow>();
		show.demageTextrue = Tex("AR_demage");
		show.hideTextrue = Tex("AR_hide");
		// One DemageShow instance is shared by the HUD and the SDK controller.
		hud.demageShow = sdk.demageShow = show;
		hud.halfHealth = Picture(vs, "halfHealth");
		hud.glassTextures = Texs("glass", 5);
		sdk.gameover = Label(vs, "gameover", "Game over").transform;
		// The game-over label is built, then hidden, so Show stays quiet until a script enables
		// it.
		sdk.gameover.gameObject.SetActive(false);
		sdk.bulletTip = Label(vs, "bulletTip");
		foreach (string b in new[] { "changeBullet", "changeFight", "vsReturn" }) Action(vs, b);
		Click(vs, "pause");
	}

	static void BuildFight(GameObject fight, UpdateNUI nui, AnySDKIAPPlugin iap)
	{
		GameObject page = Obj("fight", fight);
		// The overlay pages are all built active, apart from the lost page's subpages below. Only
		// win and lost are tagged.
		GameObject pause = Obj("pause", fight), dead = Obj("dead", fight), win = Obj("win", fight), lost = Obj("lost", fight);
		GameObject storyPage = Obj("story", fight), tip = Obj("tip", fight);
		win.tag = "win";
		lost.tag = "lost";

		// the fight page: bars, counters and buttons
		GameObject hide = Button(page, "changeHide", game_sence.fight, page).gameObject;
		Sprite(Obj("Animation", hide), "SlicedSprite", "fight-fen");
		Label(hide, "hideText");
		GameObject skill = Button(page, "changeSkill", game_sence.fight, page).gameObject;
		Sprite(Obj("Animation", skill), "SlicedSprite");
		Label(skill, "skillText");
		// The button order here is changeFight, changeBullet, changeGun, then changeHide.
		// changeHide was built first so it could be given its sprite and label.
		nui.buttons = new GameObject[] {
			Button(page, "changeFight", game_sence.fight, page).gameObject,
			Button(page, "changeBullet", game_sence.fight, page).gameObject,
			Button(page, "changeGun", game_sence.fight, page).gameObject,
			hide };
		// The only fight button that carries fight_sence.pause. On the dead page, giveup carries
		// fight_sence.lost.
		Button(page, "pause", game_sence.fight, page, 0, fight_sence.pause);
		Slider(Obj("currentBlood", page), "bloodPercent");
		GameObject armor = Obj("currentArmor", page);
		Slider(armor, "armorPercent");
		nui.armorLabel = Label(armor, "armorText");
		Label(Obj("currentBullet", page), "bulletText");
		Label(Obj("currentRelife", page), "relifeText");
		Picture(Obj("currentGun", page), "gunShow");
		nui.relifeCount = Label(page, "relifeCount");
		nui.relifeTip = Label(page, "relifeTip");
		nui.iDeadTip = Label(page, "deadTip");
		updateSpell spell = Picture(page, "demageShow").gameObject.AddComponent<updateSpell>();
		spell.demageTextrue = Tex("fight-demage");
		spell.hideTextrue = Tex("fight-hide");

		Button(pause, "backgame", game_sence.fight, page);
		// backmenu, here and on the win and lost pages, carries game_sence.loading. retry carries
		// game_sence.load.
		Button(pause, "backmenu", game_sence.loading, page);
		Button(pause, "retry", game_sence.load, page);
		Button(dead, "reborn", game_sence.fight, page);
		Button(dead, "giveup", game_sence.fight, page, 0, fight_sence.lost);
		Label(Obj("currentRelife", dead), "relifeText");

		GameObject kill = Obj("currentkill", win), pack = Obj("currentPack", win);
		foreach (string l in new[] { "fightTimeLabel", "hitRateLabel", "bulletsLabel", "killText" }) Label(kill, l);
		Label(pack, "diamondText");
		Label(pack, "coinText");
		Sprite(win, "currentScore");
		Button(win, "nextSingle", game_sence.loading, win);
		Button(win, "backmenu", game_sence.loading, win);

		WeaponRecommend offer = lost.AddComponent<WeaponRecommend>();
		offer.lostPage = Obj("Lostground", lost);
		foreach (string l in new[] { "KillCountLabel", "FightTimeLabel", "HitRateLabel", "BulletsLabel" }) Label(offer.lostPage, l);
		Button(offer.lostPage, "backmenu", game_sence.loading, lost);
		offer.hardwarePage = Obj("hardwarePage", lost, false);
		Click(offer.hardwarePage, "BuyHardware");
		Click(offer.hardwarePage, "backBuyHardware");
		offer.buyGunPage = Obj("buyGunPage", lost, false);
		offer.WeaponIcon = Picture(offer.buyGunPage, "WeaponIcon");
		offer.Weapons = Texs("recommend", 5);
		offer.weaponName = Label(offer.buyGunPage, "weaponName");
		offer.currentDiamond = Label(offer.buyGunPage, "currentDiamond");
		offer.costDiamond = Label(offer.buyGunPage, "costDiamond");
		Click(offer.buyGunPage, "BuyGun");
		Click(offer.buyGunPage, "backBuyGun");
		offer.chargePage = Obj("chargePage", lost, false);
		// This page's diamond label is renamed, so its path ends in chargePage/DiamondsLabel
		// instead of currentDiamonds.
		ChargePage(offer.chargePage).currentDiamonds.name = "DiamondsLabel";
		Click(offer.chargePage, "backBuyGunPage");
		offer.buySuccessPage = Obj("buySuccessPage", lost, false);
		Click(offer.buySuccessPage, "backRecommendBuySuccess");

		Label(Obj("currentStory", storyPage), "storyText");
		Label(Obj("currentTip", tip), "tipText");
		Picture(tip, "TutorialTexture");
	}

	// ---- a level: the fight scene ----

	static GameObject Held(GameObject holder, string name) { return Obj(name, holder); }

	/// <summary>
	/// The box is 1 by 2 by 1 with its centre at y 1, so it spans heights 0 to 2. deathEffect and
	/// hud must already exist under prefabs, or Find returns null and the .gameObject access
	/// throws.
	/// </summary>
	static GameObject Enemy(GameObject holder, string name, float health, bool fly)
	{
		GameObject e = Held(holder, name);
		e.tag = "Enemy";
		Box<Transform>(e, new Vector3(1, 2, 1), new Vector3(0, 1, 0));
		e.AddComponent<NavMeshAgent>();
		e.AddComponent<Animator>();
		e.AddComponent<AudioSource>();
		enemyAI ai = e.AddComponent<enemyAI>();
		ai.MaxHealth = health;
		ai.aim_speed = 3;
		ai.fly = fly;
		ai.DeathSound = Clip("enemyDeath");
		ai.DeathEffect = prefabs.transform.Find("deathEffect").gameObject;
		GameObject gun = At(Obj("gun", e), 0, 1.5f, 0.5f);
		gun.AddComponent<vp_AIShooter>();
		ai.shooter = new GameObject[] { gun };
		DamageHud hud = e.AddComponent<DamageHud>();
		hud.target = e.transform;
		hud.hudPrefab = prefabs.transform.Find("hud").gameObject;
		return e;
	}

	/// <summary>
	/// Route points are top-level, tagged Target and placed on the z axis at the given distance.
	/// </summary>
	static Target Point(string name, int route, Target.target_kind kind, float z)
	{
		GameObject t = At(Obj(name, null), 0, 0, z);
		t.tag = "Target";
		t.AddComponent<MeshRenderer>();
		Target target = t.AddComponent<Target>();
		target.route_number = route;
		target.current_kind = kind;
		return target;
	}

	/// <summary>
	/// Children are placed relative to their point. For example, a child at z 16 under a point at z
	/// 80 ends up at world z 96.
	/// </summary>
	static GameObject Child(Target t, string name, string tag, float x, float y, float z)
	{
		GameObject c = At(Obj(name, t.gameObject), x, y, z);
		c.tag = tag;
		c.AddComponent<MeshRenderer>();
		return c;
	}

	static void BuildLevel(int id)
	{
		// prefabs is taken from the live UI hierarchy, so the static field refers to the object
		// under the current UI root.
		prefabs = GameObject.FindGameObjectWithTag("UI").transform.Find("prefabs").gameObject;
		// The shared templates are created only the first time a level is built. Later levels find
		// deathEffect and reuse all four.
		if (prefabs.transform.Find("deathEffect") == null)
		{
			Effect("deathEffect", 1f);
			Effect("hitEffect", 0.5f);
			GameObject hud = Obj("hud", prefabs);
			Obj("text", hud).AddComponent<HUDText>();
			Obj("hitscan", prefabs).AddComponent<vp_HitscanBullet>();
		}
		UpdateNUI nui = UpdateNUI.GetInstance();
		SaveLoad save = nui.GetComponent<SaveLoad>();
		// A second, top-level and inactive "prefabs" holds this level's enemy and pickup
		// templates. It is separate from the one under UI.
		GameObject holder = Obj("prefabs", null, false);

		// the player and its first-person parts
		GameObject player = At(Obj("player", null), 0, 0, -20);
		// The player starts at z -20, which is 20 units before the first route point.
		player.tag = "Player";
		CharacterController body = player.AddComponent<CharacterController>();
		body.center = new Vector3(0, 1, 0);
		player.AddComponent<AudioSource>();
		playerAIController pc = player.AddComponent<playerAIController>();
		player.AddComponent<vp_FPPlayerEventHandler>();
		player.AddComponent<vp_FPController>();
		player.AddComponent<vp_FPInput>();
		player.AddComponent<vp_FPWeaponHandler>();
		// the pointer comes before the camera, so the gun's own bullet takes the fire flag first
		pointerCtrl pointer = At(Obj("pointer", player), 0, 1.2f, 0.5f).AddComponent<pointerCtrl>();
		// Both templates come from BuildItems, so the main scene must have been built first.
		pointer.bullet_mesh = prefabs.transform.Find("bullet1").gameObject;
		pointer.shoulei_mesh = prefabs.transform.Find("grenade").gameObject;
		GameObject cam = At(Obj("FPSCamera", player), 0, 1.75f, 0.1f);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<vp_FPCamera>();
		cam.AddComponent<GyroTest2>();
		Obj("Weapon1", cam).AddComponent<vp_FPWeapon>();
		GameObject hold = Obj("Weapon_hold", cam);
		hold.AddComponent<vp_FPWeapon>();
		hold.AddComponent<vp_FPWeaponShooter>().ProjectilePrefab = prefabs.transform.Find("hitscan").gameObject;
		pc.FPS_camera = cam;
		pc.Weapon_hold = hold;
		pc.UI = nui.gameObject;
		pc.Player = player;
		pc.weapon_list = new GameObject[6];
		// The first six items are the guns, in shop order.
		System.Array.Copy(save.have_shop_item, pc.weapon_list, 6);
		// Indexes 7, 8 and 11 are the Revival Kit, Armor and Invisible.
		pc.item_list = new GameObject[] { save.have_shop_item[7], save.have_shop_item[8], save.have_shop_item[11] };
		pc.weapons = new List<GameObject>();
		pc.gunSounds = Clips("gun", 6);
		pc.change_bullet = Clip("reload");
		pc.change_gun = Clip("switchGun");
		pc.hide_voice = Clip("cloak");
		pc.skill_voice = Clip("throw");
		pc.throw_force = 300;

		// the level's controllers
		GameObject demo = Obj("Demo", null);
		demo.tag = "Demo";
		FPSDemoMain main = demo.AddComponent<FPSDemoMain>();
		demo.AddComponent<APP>();
		demo.AddComponent<GameProperties>();
		main.Player = player;
		GameObject scenery = Obj("scenery", null);
		int[] groupCount = { 8, 4, 4, 3, 5 };
		GameObject[] groups = new GameObject[groupCount[id - 1]];
		// For example, id 3 makes groupCount 4, giving map3Group0 to map3Group3 with only group 0
		// active. The lines below store them as map3Groups and leave the other four arrays empty.
		for (int i = 0; i < groups.Length; i++) groups[i] = Obj("map" + id + "Group" + i, scenery, i == 0);
		main.map1Groups = id == 1 ? groups : new GameObject[0];
		main.map2Groups = id == 2 ? groups : new GameObject[0];
		main.map3Groups = id == 3 ? groups : new GameObject[0];
		main.map4Groups = id == 4 ? groups : new GameObject[0];
		main.map5Groups = id == 5 ? groups : new GameObject[0];
		FightReport report = Obj("FightReport", null).AddComponent<FightReport>();
		report.timeLevel = new float[] { 100000, 600, 400, 300, 200, 0 };
		report.rewardCoin = new int[] { 100, 200, 300, 500, 800 };
		report.rewarddiamond = new int[] { 0, 1, 2, 3, 5 };
		FinishTips tips = Obj("FinishTips", null).AddComponent<FinishTips>();
		tips.tipLabel = Label(tips.gameObject, "tip");
		tips.tipLabel.gameObject.SetActive(false);
		// An inactive object carrying the Test component.
		Obj("Test", null, false).AddComponent<Test>();

		// templates the route spawns from
		GameObject enemy = Enemy(holder, "enemy", 5, false);
		// Templates under the inactive holder, with health 5 for the enemy and flyer and 20 for
		// the boss. Only the flyer is built with fly set.
		GameObject boss = Enemy(holder, "boss", 20, false);
		GameObject flyer = Enemy(holder, "flyer", 5, true);
		GameObject pickup = Held(holder, "pickup");
		Box<Transform>(pickup, Vector3.one, new Vector3(0, 0.5f, 0));
		pickup.AddComponent<MeshRenderer>();
		pickup.AddComponent<AudioSource>();
		pick p = pickup.AddComponent<pick>();
		p.MaxHealth = 1;
		p.DeathSound = Clip("pickup");
		Label(Obj("tipRoot", pickup), "tip");
		GameObject tower = Held(holder, "tower");
		Box<Transform>(tower, new Vector3(2, 3, 2), new Vector3(0, 1.5f, 0));
		tower.AddComponent<AudioSource>();
		tower script = tower.AddComponent<tower>();
		script.tower_move = Obj("turret", tower).transform;
		GameObject towerGun = At(Obj("gun", script.tower_move.gameObject), 0, 2, 1);
		towerGun.AddComponent<vp_AIShooter>();
		script.shooter = new GameObject[] { towerGun };
		script.DeathSound = Clip("towerDeath");

		// the route: start, an ambush, a tower pass and the end point with its boss and lock
		Target start = Point("T0", 0, Target.target_kind.start, 0);
		// Route points T1 to T3 sit at z 30, 50 and 80 with route numbers 1 to 3. The ambush and
		// the end both spawn the plain enemy.
		Target ambush = Spawner(Point("T1", 1, Target.target_kind.route, 30), enemy, 3);
		ambush.pick_object = pickup;
		ambush.storyId = 1;
		ambush.story_str = "The road ahead is guarded by a tower.";
		// The tip text is set only on level 1.
		if (id == 1) ambush.tip_str = "Enemies ahead! Shoot them down.";
		Child(ambush, "pickA", "pick", -3, 0, 4);
		Child(ambush, "pickB", "pick", 3, 0, 4);
		Target pass = Point("T2", 2, Target.target_kind.point, 50);
		pass.tower_object = tower;
		Child(pass, "towerSpot", "pick", 3, 0, 3);
		Target end = Spawner(Point("T3", 3, Target.target_kind.route, 80), enemy, 2);
		end.showBossTip = true;
		end.spawnBoss = boss;
		end.specialEnemy = flyer.transform;
		end.specialCount = 1;
		end.isGameEndPoint = true;
		// The boss point lands at world z 96 and the lock at z 88, with a box collider and its own
		// sound.
		Child(end, "bossPoint", "Finish", 0, 0, 16);
		GameObject lockGo = Child(end, "suotou", "Suotou", 0, 1, 8);
		Box<Transform>(lockGo, Vector3.one, Vector3.zero);
		lockGo.AddComponent<AudioSource>();
		SuoTouManager suo = lockGo.AddComponent<SuoTouManager>();
		suo.DeathSound = Clip("lockBreak");
		suo.tipText = Label(tips.gameObject, "lockTip");
		end.finish = Obj("finishEffect", end.gameObject).AddComponent<FinishEffect>();
		end.finish.gameObject.AddComponent<MeshRenderer>();
		end.finish.effect = Obj("fx", end.finish.gameObject, false);
		// Every route point shares the same player object.
		foreach (Target t in new[] { start, ambush, pass, end }) t.player = player;

		// scenery the route triggers
		GameObject door = At(Obj("door", null), 0, 0, 40);
		// The door at z 40 lies between T1 and T2. It has an "open" clip and a door sound.
		door.AddComponent<Animation>().AddClip(new AnimationClip(), "open");
		door.AddComponent<AudioSource>().clip = Clip("door");
		door.AddComponent<Door>();
		GameObject floorGo = At(Obj("floor", null), 0, -1, 46);
		Animation lift = floorGo.AddComponent<Animation>();
		lift.AddClip(new AnimationClip(), "up1");
		lift.AddClip(new AnimationClip(), "up");
		floorGo.AddComponent<floor>();
		// The first trigger, at z 38, lists both the door and the floor. The second, at z 44,
		// lists only the floor.
		BuildTrigger("doorTrigger1", 38, door, floorGo);
		BuildTrigger("doorTrigger2", 44, floorGo);
		GameObject ship = At(Obj("airship", null), 5, 8, 60);
		Box<Transform>(ship, new Vector3(3, 2, 6), Vector3.zero);
		ship.AddComponent<AudioSource>();
		airship a = ship.AddComponent<airship>();
		a.DeathEffect = prefabs.transform.Find("deathEffect").gameObject;
		a.DeathSound = Clip("shipDeath");
		a.dead_delay = 1;
		// Three burst points along the ship, at local z -2, 0 and 2.
		for (int i = 0; i < 3; i++) At(Obj("burst" + i, ship), 0, 0, i * 2 - 2);
		GameObject hostageGo = At(Obj("hostage", null), 3, 0, 88);
		hostageGo.AddComponent<NavMeshAgent>();
		hostageGo.AddComponent<Animator>();
		hostage h = hostageGo.AddComponent<hostage>();
		h.target = At(Obj("safePoint", null), 8, 0, 96).transform;
		h.destroy_distance = 2;
		h.run_speed = 6;
		// The lock's active_list holds the hostage, whose target is the safe point at (8, 0, 96).
		suo.active_list = new GameObject[] { hostageGo };
	}

	/// <summary>A route point that spawns the enemy from two points ahead, two alive at a time.</summary>
	static Target Spawner(Target t, GameObject enemy, int all)
	{
		// The rate array holds one entry, matching the single enemy type in spawnEnemy.
		t.spawnEnemy = new GameObject[] { enemy };
		t.spawnEnemyRate = new int[] { 10 };
		t.allEnemy = all;
		t.maxEnemy = 2;
		t.SpawnInterval = 1;
		// The spawn points sit 4 units to either side and 14 ahead in the point's own space. For
		// the ambush at z 30, that puts them at world z 44.
		Child(t, "spawnA", "Spawn", -4, 0, 14);
		Child(t, "spawnB", "Spawn", 4, 0, 14);
		return t;
	}

	static void BuildTrigger(string name, float z, params GameObject[] targets)
	{
		// Each trigger is top-level at the given z on layer 2. Its trigger box is 20 wide, 6 high
		// and 1 deep, raised by 1, and the params objects become its active_list.
		GameObject g = At(Obj(name, null), 0, 0, z);
		g.layer = 2;
		Box<Transform>(g, new Vector3(20, 6, 1), new Vector3(0, 1, 0), true);
		g.AddComponent<DoorManager>().active_list = targets;
	}
}
