/*
 * Drives a step-by-step tutorial shown as full-screen textures, in one of two variants picked by
 * SDKController.GetInitValue(): 0 selects the gun variant and any other value selects the button
 * variant. CheckTuorial shows an intro image when that variant's completion key in PlayerPrefs is
 * not 1, and the first touch or click, or a PlayTuorial call, then starts step 0. Other code moves
 * through the steps with DoTuorial, which ignores calls for the other variant. The last step pays
 * a one-time reward, sets the completion key and schedules CloseReward, which also takes back a
 * gun lent for the tutorial. TuorialId is set to 6 once the tutorial is finished or not needed.
 */
using UnityEngine;

public class NewPlayerTuorial : MonoBehaviour {
	public static NewPlayerTuorial Instance;

    AndroidJavaObject jo;

	public GameObject insertGun;
	public GameObject TuorialTypeTexture;
	public GameObject TuorialReward;
	public GameObject TuorialRewardTile;
	public GameObject TuorialTexture;
	public GameObject TuorialTexture2;

	public Texture[] TuorialTextures;
	public Texture[] TuorialTextures2;

	public int TuorialType;
	/// <summary>
	/// 0 while the gun variant runs, 1 while the button variant runs, and 2 after a reward.
	/// </summary>
	public int TuorialNum;
	public int TuorialId;
	public bool enableShowTourial;

	/// <summary>
	/// Set by ShowReward so that only the first CloseReward after a reward does its cleanup.
	/// </summary>
	bool complate;
	/// <summary>
	/// True when step 0 lent shop item 1 to a player who owned none of items 1 to 5; CloseReward
	/// sets that count back to 0.
	/// </summary>
	bool deleteGun;
	/// <summary>
	/// Armed by CheckTuorial; the first tap or PlayTuorial call consumes it, so step 0 starts only
	/// once.
	/// </summary>
	bool enableCheckTuorial;

	void Awake(){
		Instance = this;
	}

	void Update(){
		if(enableCheckTuorial){
			if(Input.touchCount > 0 || Input.GetMouseButtonDown(0)){	
				TuorialTypeTexture.SetActive(false);
				ShowTuorial(0);
				enableCheckTuorial = false;
			}
		}
	}
	
	public void ShowInsertGun(int index){
		//插枪
		Invoke("CloseInsertGun",3f);
		insertGun.SetActive(true);
		if(index == 0){
			insertGun.GetComponent<UITexture>().mainTexture = Resources.Load("breakGun" ,typeof(Texture2D)) as Texture;
		}else{
			insertGun.GetComponent<UITexture>().mainTexture = Resources.Load("InsertGun" ,typeof(Texture2D)) as Texture;
		}
		
	}
	
	public void CloseInsertGun(){
		insertGun.SetActive(false);
	}

	public void PlayTuorial(){
		if(enableCheckTuorial){			
			TuorialTypeTexture.SetActive(false);
			ShowTuorial(0);
			enableCheckTuorial = false;
		}
	}

	private void ShowReward(int num){
		// Marks the tutorial finished and leaves tutorial mode before the reward is shown.
		TuorialNum = 2;
		TuorialId = 6;
		enableShowTourial = false;
		transform.root.GetComponent<UpdateNUI>().isTuorialMode = false;
		GameObject.FindGameObjectWithTag("Demo").GetComponent<FPSDemoMain>().isNewPlayer = true;
		TuorialReward.SetActive(true);
		// Variant 0 pays 5000 coins and 70 diamonds and the other variant pays 500 coins; the
		// completion key stops CheckTuorial from offering that variant again.
		if(num == 0){
			TuorialReward.GetComponent<UITexture>().mainTexture = Resources.Load("Textures/Reward/reward_gun") as Texture2D;

			transform.root.GetComponent<SaveLoad>().coin_number += 5000;
			transform.root.GetComponent<SaveLoad>().diamond_number += 70;
			PlayerPrefs.SetInt(GameData.TuorialGunComplete,1);
		}else{
			TuorialReward.GetComponent<UITexture>().mainTexture = Resources.Load("Textures/Reward/reward_one") as Texture2D;
			transform.root.GetComponent<SaveLoad>().coin_number += 500;
			PlayerPrefs.SetInt(GameData.TuorialBtnComplete,1);
		}

		GameObject.FindGameObjectWithTag("Demo").GetComponent<FPSDemoMain>().ShowDrawCrosshair(false);
		complate = true;

		// CloseReward runs 4 seconds later, but PlayerPrefs and the pack are both saved now rather
		// than there.
		Invoke("CloseReward",4f);
		PlayerPrefs.Save();
		SaveLoad.GetInstance().Save_pack();
	}
	public void CloseReward(){
		TuorialNum = 2;
		TuorialId = 6;
		transform.root.GetComponent<UpdateNUI>().isTuorialMode = false;
		if(complate){
			GameObject.FindGameObjectWithTag("Demo").GetComponent<FPSDemoMain>().isNewPlayer = false;
			TuorialReward.SetActive(false);
			TuorialRewardTile.SetActive(false);

			// Takes back the lent gun, saves, and then calls handle_weapon on the tagged player.
			if(deleteGun){
				transform.root.GetComponent<SaveLoad>().have_shop_item[1]
					.GetComponent<shop_item>().now_have = 0;
				transform.root.GetComponent<SaveLoad>().Save_pack();
				GameObject.FindGameObjectWithTag("Player").GetComponent<playerAIController>().handle_weapon();
				deleteGun = false;
			}
			complate = false;
		}

	}

	public void DoTuorial(int type,int num){
		// Steps reported for the other variant are ignored.
		if(type == TuorialType){
			ShowTuorial(num);
		}
	}

	public void CloseTuorial(){
		TuorialTexture.SetActive(false);
		TuorialTexture2.SetActive(false);
		TuorialReward.SetActive(false);
		TuorialRewardTile.SetActive(false);
	}

	public void CheckTuorial(){
		// Same variant test as ShowTuorial: 0 picks the gun tutorial and its intro image, and any
		// other value picks the button tutorial.
		if(transform.root.GetComponent<SDKController>().GetInitValue() == 0){
			if(PlayerPrefs.GetInt(GameData.TuorialGunComplete) != 1){
				enableShowTourial = true;
				enableCheckTuorial = true;
				TuorialTypeTexture.SetActive(true);
				TuorialTypeTexture.GetComponent<UITexture>().mainTexture 
					= Resources.Load("NoviceTutorials" ,typeof(Texture2D)) as Texture;
			}else{
				TuorialId = 6;
			}			
		}else{
			if(PlayerPrefs.GetInt(GameData.TuorialBtnComplete) != 1){
				enableShowTourial = true;
				enableCheckTuorial = true;
				TuorialTypeTexture.SetActive(true);
				TuorialTypeTexture.GetComponent<UITexture>().mainTexture 
					= Resources.Load("NoviceTutorials2" ,typeof(Texture2D)) as Texture;
			}else{
				TuorialId = 6;
			}			
		}
	}

	public void ShowTuorial(int num){
		if(enableShowTourial){
			TuorialId = num;
			// Step 0 is the only step that lends item 1 to a player owning none of shop items 1 to
			// 5, and it fixes TuorialType for all later steps.
			if(num == 0){
				if(transform.root.GetComponent<SaveLoad>().have_shop_item[1]
				   .GetComponent<shop_item>().now_have == 0
				   && transform.root.GetComponent<SaveLoad>().have_shop_item[2]
				    .GetComponent<shop_item>().now_have == 0
				   && transform.root.GetComponent<SaveLoad>().have_shop_item[3]
				    .GetComponent<shop_item>().now_have == 0  
				   && transform.root.GetComponent<SaveLoad>().have_shop_item[4]
				    .GetComponent<shop_item>().now_have == 0 
				   && transform.root.GetComponent<SaveLoad>().have_shop_item[5]
				    .GetComponent<shop_item>().now_have == 0){
					transform.root.GetComponent<SaveLoad>().have_shop_item[1]
						.GetComponent<shop_item>().now_have = 1;
					transform.root.GetComponent<SaveLoad>().Save_pack();
					deleteGun = true;
				}
				TuorialType = SDKController.GetInstance().GetInitValue();
			}

			if(TuorialType == 0){
				if(PlayerPrefs.GetInt(GameData.TuorialGunComplete) != 1){
					TuorialNum = 0;
					transform.root.GetComponent<UpdateNUI>().isTuorialMode = true;
					// The gun variant shows textures for steps 0 to 5 and ends at step 6, so
					// TuorialTextures needs at least six entries.
					if (num == 6) {
						TuorialTexture.SetActive(false);
						ShowReward(0);
						enableShowTourial = false;
					} else {
						TuorialTexture.SetActive(true);
						if (TuorialType == 0) {
							TuorialTexture.GetComponent<UITexture>().mainTexture = TuorialTextures [num];
						} else {
							TuorialTexture2.GetComponent<UITexture>().mainTexture = TuorialTextures2 [num];
						}
					}
				}else{
					TuorialId = 6;
				}				
			}else{
				if(PlayerPrefs.GetInt(GameData.TuorialBtnComplete) != 1){
					TuorialNum = 1;
					transform.root.GetComponent<UpdateNUI>().isTuorialMode = true;
					// The button variant ends one step earlier, at step 5, so TuorialTextures2
					// needs at least five entries.
					if(num == 5){
						TuorialTexture2.SetActive(false);
						ShowReward(1);
						TuorialId = 6;
						enableShowTourial = false;
					}else{
						TuorialTexture2.SetActive(true);
						if (TuorialType == 0) {
							TuorialTexture.GetComponent<UITexture>().mainTexture = TuorialTextures [num];
						} else {
							// Steps 2 and 3 move the image to x = -0.8 and the other steps to x =
							// 0.85, keeping y and z.
							if(num == 2 || num == 3){
								TuorialTexture2.transform.localPosition = new Vector3(-0.8f ,TuorialTexture2.transform.localPosition.y ,TuorialTexture2.transform.localPosition.z);
							}else{
								TuorialTexture2.transform.localPosition = new Vector3(0.85f ,TuorialTexture2.transform.localPosition.y ,TuorialTexture2.transform.localPosition.z);
							}
							TuorialTexture2.GetComponent<UITexture>().mainTexture = TuorialTextures2 [num];
						}
					}
				}else{
					TuorialId = 6;
				}				
			}

		}
	}
}
