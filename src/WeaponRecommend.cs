/*
 * Offers a diamond-priced item bundle. ShowWeaponRecommend closes every page it manages, then
 * shows the bundle for the current game id when SDKController.GetInitValue() is 0, or the hardware
 * page otherwise, and pauses the game by setting Time.timeScale to 0. ShowWeapon records the
 * 1-based bundle id that BuyRecommendWeapon later charges for, so it must run first. A purchase
 * deducts the price, stores the balance in PlayerPrefs and adds the bundle's items through
 * AddRecommendWeapon.
 */
using UnityEngine;

public class WeaponRecommend : MonoBehaviour {

	public Texture[] Weapons;

	public UITexture WeaponIcon;
	public GameObject lostPage;
	public GameObject hardwarePage;
	public GameObject buyGunPage;
	public GameObject chargePage;
	public GameObject buySuccessPage;
	public UILabel weaponName;
	public UILabel currentDiamond;
	public UILabel costDiamond;

	private int RecommendId;
	
	/// <summary>
	/// WeaponNames, Weapons and costDiamonds are all indexed by bundle id minus one, so ids run
	/// from 1 to 5.
	/// </summary>
	private string[] WeaponNames = new string[]{"Grenade x3 + Revival Kit x1 + Armor x10", 
		"EMP Rifle + Revival Kit x1+Invisible x1", 
		"Laser Rifle + Revival Kit x1 + Invisible x1", 
		"Assault Rifle+Revival Kit x1 + Armor x10", 
		"3-Barrel Shotgun + Revival Kit x3 + Ion Grenade x5"};

	public int[] costDiamonds = new int[]{35, 90, 120, 180, 280};
	
	/// <summary>
	/// Filled on the first GetInstance call by a scene search; while nothing is found it stays null
	/// and the search runs again on the next call.
	/// </summary>
	static WeaponRecommend _instance = null;

	public static WeaponRecommend GetInstance() {
		if (_instance == null) {
			_instance = FindObjectOfType<WeaponRecommend>();
		} 
		return _instance;
	}

	void Start () {

	}

	public void ShowWeaponRecommend(){
		lostPage.SetActive(false);
		buySuccessPage.SetActive(false);
		chargePage.SetActive(false);
		buyGunPage.SetActive(false);
		hardwarePage.SetActive(false);

		if(SDKController.GetInstance().GetInitValue() == 0){
			buyGunPage.SetActive(true);
			this.ShowWeapon(GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().currentGameId);
		}else{
			hardwarePage.SetActive(true);
		}
		// Nothing here resets the time scale, so the game stays paused until other code restores
		// it.
		Time.timeScale = 0;
	}
	
	public void ShowWeapon(int level){
		RecommendId = level;
		buyGunPage.SetActive(true);
		// Example: level 3 shows the third name and icon and a cost of 120.
		weaponName.text = WeaponNames[level - 1];
		WeaponIcon.mainTexture = Weapons[level - 1];
		currentDiamond.text = "Current Diamonds:" + transform.root.GetComponent<SaveLoad>().diamond_number.ToString();
		costDiamond.text = costDiamonds[level - 1].ToString();
	}
	
	public void BuyRecommendWeapon(){
		print("RecommendId: " + RecommendId);
		// Relies on RecommendId having been set by ShowWeapon to a value from 1 to 5.
		if(transform.root.GetComponent<SaveLoad>().diamond_number >= costDiamonds[RecommendId-1]){
			transform.root.GetComponent<SaveLoad>().diamond_number -= costDiamonds[RecommendId-1];
			PlayerPrefs.SetInt("diamond_number" ,transform.root.GetComponent<SaveLoad>().diamond_number);
			AddRecommendWeapon(RecommendId);
			buySuccessPage.SetActive(true);
			buyGunPage.SetActive(false);
		}else{
			chargePage.SetActive(true);
			buyGunPage.SetActive(false);
			// The charge page's balance label is found by child name at call time.
			chargePage.transform.FindChild("DiamondsLabel").GetComponent<UILabel>().text = "Current Diamonds:" 
				+ transform.root.GetComponent<SaveLoad>().diamond_number.ToString();
		}
	}
	
	public void AddRecommendWeapon(int index){
		SaveLoad tempSaveLoad = transform.root.GetComponent<SaveLoad>();

		// Bundle n adds one of shop item 11+n and at least one of item 7. Bundles 2 to 5 also add
		// one of item n, while bundle 1 adds three of item 6. Each bundle then adds a further
		// stack, for example ten of item 8 in bundle 1.
		switch(index){
		case 1:
			tempSaveLoad.have_shop_item[12].GetComponent<shop_item>().now_have ++;
			tempSaveLoad.have_shop_item[6].GetComponent<shop_item>().now_have += 3;
			transform.root.GetComponent<SaveLoad>().have_shop_item[7].GetComponent<shop_item>().now_have ++;
			transform.root.GetComponent<SaveLoad>().have_shop_item[8].GetComponent<shop_item>().now_have += 10;
			break;
		case 2:
			transform.root.GetComponent<SaveLoad>().have_shop_item[13].GetComponent<shop_item>().now_have ++;
			transform.root.GetComponent<SaveLoad>().have_shop_item[2].GetComponent<shop_item>().now_have ++;
			transform.root.GetComponent<SaveLoad>().have_shop_item[7].GetComponent<shop_item>().now_have += 1;
			transform.root.GetComponent<SaveLoad>().have_shop_item[11].GetComponent<shop_item>().now_have += 1;

			break;
		case 3:
			transform.root.GetComponent<SaveLoad>().have_shop_item[14].GetComponent<shop_item>().now_have ++;
			transform.root.GetComponent<SaveLoad>().have_shop_item[3].GetComponent<shop_item>().now_have ++;
			transform.root.GetComponent<SaveLoad>().have_shop_item[7].GetComponent<shop_item>().now_have += 1;
			transform.root.GetComponent<SaveLoad>().have_shop_item[11].GetComponent<shop_item>().now_have += 1;
			break;
		case 4:
			transform.root.GetComponent<SaveLoad>().have_shop_item[15].GetComponent<shop_item>().now_have ++;
			transform.root.GetComponent<SaveLoad>().have_shop_item[4].GetComponent<shop_item>().now_have ++;
			transform.root.GetComponent<SaveLoad>().have_shop_item[7].GetComponent<shop_item>().now_have ++;
			transform.root.GetComponent<SaveLoad>().have_shop_item[9].GetComponent<shop_item>().now_have += 5;
			break;
		case 5:
			transform.root.GetComponent<SaveLoad>().have_shop_item[16].GetComponent<shop_item>().now_have ++;
			transform.root.GetComponent<SaveLoad>().have_shop_item[5].GetComponent<shop_item>().now_have ++;
			// Bundle 5 is the only one that adds three of item 7.
			transform.root.GetComponent<SaveLoad>().have_shop_item[7].GetComponent<shop_item>().now_have += 3;
			transform.root.GetComponent<SaveLoad>().have_shop_item[10].GetComponent<shop_item>().now_have += 5;
			break;
			
		}
		// One save covers all the items added above; an id outside 1 to 5 only saves.
		tempSaveLoad.Save_pack();
	}

}
