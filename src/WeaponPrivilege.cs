/*
 * Sells a diamond-priced weapon offer, such as the one LoginReward opens after a claim.
 * ShowPrivilege records which offer is shown and fills in its cost and icon; BuyPrivilegeWeapon
 * then charges for that offer and grants it through AddWeapon. Offers 0, 1 and 4 are single
 * weapons and are not charged if already owned, while offers 2 and 3 always charge and add ten of
 * a stackable item. The result pages belong to LoginReward.Instance, so that component must exist.
 */
using UnityEngine;

public class WeaponPrivilege : MonoBehaviour {
	public static WeaponPrivilege Instance;
	
	public UILabel currentDiamond;
	public UILabel costDiamond;
	
	public UITexture weaponIcon;
	public Texture[] weaponIcons;

	/// <summary>
	/// Cost per offer index; offer 1, for example, costs 70, so a balance of 100 diamonds drops to
	/// 30.
	/// </summary>
	public int[] costDiamonds = new int[]{50 ,70 ,35 ,20 ,170};
	private int privilegeId;

	void Start () {
		Instance = this;
	}

	public void ShowPrivilege(int index){
		// Kept for BuyPrivilegeWeapon, so ShowPrivilege must run first; the index must be within
		// costDiamonds and weaponIcons.
		privilegeId = index;
		currentDiamond.text = transform.root.GetComponent<SaveLoad>().diamond_number.ToString();
		costDiamond.text = costDiamonds[index].ToString();
		weaponIcon.mainTexture = weaponIcons[index];
	}
	
	public void BuyPrivilegeWeapon(){
		// With too few diamonds nothing is bought; the charge page opens and shows the current
		// balance instead.
		if(transform.root.GetComponent<SaveLoad>().diamond_number >= costDiamonds[privilegeId]){
			
			// For offers 0, 1 and 4, an already owned weapon leads straight to the success page
			// with nothing charged.
			if(privilegeId == 0){
				if(transform.root.GetComponent<SaveLoad>()
				   .have_shop_item[2].GetComponent<shop_item>().now_have == 0){
					transform.root.GetComponent<SaveLoad>().diamond_number -= costDiamonds[0];
					// The new balance is written to PlayerPrefs directly; AddWeapon then saves the
					// pack as well.
					PlayerPrefs.SetInt("diamond_number" ,transform.root.GetComponent<SaveLoad>().diamond_number);
					AddWeapon(1);
					LoginReward.Instance.buySuccessPage.SetActive(true);
					LoginReward.Instance.privilegePage.SetActive(false);
				}else{
					LoginReward.Instance.buySuccessPage.SetActive(true);
					LoginReward.Instance.privilegePage.SetActive(false);
				}				
			}else if(privilegeId == 1){

				if(transform.root.GetComponent<SaveLoad>()
				   .have_shop_item[3].GetComponent<shop_item>().now_have == 0){
					transform.root.GetComponent<SaveLoad>().diamond_number -= costDiamonds[1];
					PlayerPrefs.SetInt("diamond_number" ,transform.root.GetComponent<SaveLoad>().diamond_number);
					AddWeapon(2);
					LoginReward.Instance.buySuccessPage.SetActive(true);
					LoginReward.Instance.privilegePage.SetActive(false);
				}else{
					LoginReward.Instance.buySuccessPage.SetActive(true);
					LoginReward.Instance.privilegePage.SetActive(false);
				}
				
			}else if(privilegeId == 4){
				if(transform.root.GetComponent<SaveLoad>()
				   .have_shop_item[5].GetComponent<shop_item>().now_have == 0){
					transform.root.GetComponent<SaveLoad>().diamond_number -= costDiamonds[4];
					PlayerPrefs.SetInt("diamond_number" ,transform.root.GetComponent<SaveLoad>().diamond_number);
					AddWeapon(5);
					LoginReward.Instance.buySuccessPage.SetActive(true);
					LoginReward.Instance.privilegePage.SetActive(false);
				}else{
					LoginReward.Instance.buySuccessPage.SetActive(true);
					LoginReward.Instance.privilegePage.SetActive(false);
				}
				
			}else{
				// Offers 2 and 3 land here and map to AddWeapon(3) and AddWeapon(4).
				transform.root.GetComponent<SaveLoad>().diamond_number -= costDiamonds[privilegeId];
				PlayerPrefs.SetInt("diamond_number" ,transform.root.GetComponent<SaveLoad>().diamond_number);
				AddWeapon(privilegeId + 1);
				LoginReward.Instance.buySuccessPage.SetActive(true);
				LoginReward.Instance.privilegePage.SetActive(false);
			}	
			
		}else{
			LoginReward.Instance.chargePage.SetActive(true);
			LoginReward.Instance.privilegePage.SetActive(false);
			LoginReward.Instance.chargePage.GetComponent<BuyCtrl>().currentDiamonds.text = "Current Diamonds:" 
				+ transform.root.GetComponent<SaveLoad>().diamond_number.ToString();
		}
	}
	
	public void AddWeapon(int index){
		// Takes the offer index plus one: 1, 2 and 5 add one of shop items 2, 3 and 5, while 3 and
		// 4 add ten of items 11 and 8. Any other value only saves.
		switch(index){
			case 1:
			transform.root.GetComponent<SaveLoad>().have_shop_item[2].GetComponent<shop_item>().now_have ++;
			break;
			case 2:
			transform.root.GetComponent<SaveLoad>().have_shop_item[3].GetComponent<shop_item>().now_have ++;
			break;
			case 3:
			transform.root.GetComponent<SaveLoad>().have_shop_item[11].GetComponent<shop_item>().now_have += 10;
			break;
			case 4:
			transform.root.GetComponent<SaveLoad>().have_shop_item[8].GetComponent<shop_item>().now_have += 10;
			break;
			case 5:
			transform.root.GetComponent<SaveLoad>().have_shop_item[5].GetComponent<shop_item>().now_have ++;
			break;
		}
		transform.root.GetComponent<SaveLoad>().Save_pack();
	}

}
