/*
 * Runs the daily login bonus. On start it restores the streak day and the claimed flag from
 * PlayerPrefs, updates the streak against the stored claim date, and then either opens the bonus
 * page or turns the menu buttons back on. The streak runs 1 to 7 and is stored under
 * continuousLoginDay, and getBonus is 1 once the current day's bonus is claimed. GetBonus is the
 * claim action: it stores the claim time, pays that day's coins into SaveLoad, and opens the
 * weapon privilege page for the same day. The menu button colliders stay disabled while the bonus
 * page is open.
 */
using UnityEngine;
using System;

public class LoginReward : MonoBehaviour {
	public static LoginReward Instance;
	
	public GameObject loginPage;
	public GameObject privilegePage;
	public GameObject buySuccessPage;
	public GameObject chargePage;
	
	public GameObject setBtn;
	public GameObject shopBtn;
	public GameObject singleBtn;
	public GameObject aRBtn;
	
	public UISprite[] rewardSprite;
	public int continuousLoginDay = 1;
	public int[] rewardData;

    public int getBonus;
    bool enableCheck;
    void Start() {
        Instance = this;
        CheckLogin();
	}
	
    public void HideBtn(){        
        setBtn.transform.collider.enabled = false;
        shopBtn.transform.collider.enabled = false;
        singleBtn.transform.collider.enabled = false;
        aRBtn.transform.collider.enabled = false;
    }

    public void ShowBtn(){
        setBtn.transform.collider.enabled = true;
        shopBtn.transform.collider.enabled = true;
        singleBtn.transform.collider.enabled = true;
        aRBtn.transform.collider.enabled = true;
    }

	public void CheckLogin(){
		// A missing key reads as 0, which is treated as day 1.
		continuousLoginDay = PlayerPrefs.GetInt("continuousLoginDay");
		if(continuousLoginDay == 0){
			continuousLoginDay = 1;
		}
		getBonus = PlayerPrefs.GetInt("getBonus");
		
		// With no stored claim date nothing has been claimed yet, so the day 1 bonus is shown.
		if(PlayerPrefs.HasKey("Date")){			
			// The current time goes through the same string round trip as the stored date, so both
			// values are parsed the same way.
			string currentDateTime = System.DateTime.Now.ToString();
			DateTime CurrentDateTime = DateTime.Parse(currentDateTime);
			
			string lastDateTimeStr = PlayerPrefs.GetString("Date") ;
			DateTime LastDateTime = DateTime.Parse(lastDateTimeStr);
			
			int lastDay = LastDateTime.Day;
			int currentDay = CurrentDateTime.Day;

			CalculateTimeToAddCoins(LastDateTime ,CurrentDateTime, lastDay, currentDay);
			
			// After the streak update, getBonus is still 1 only on the same calendar day as the
			// last claim, so the page stays closed and only the buttons return.
			if(getBonus == 0){
				ShowLoginBonus(continuousLoginDay);
			}else{
				ShowBtn();
			}			
		}else{
			ShowLoginBonus(1);
		}

	}
	
	/// <summary>
	/// Compares calendar dates only: the next calendar day advances a claimed streak once (day 7
	/// wraps to 1), a gap of two or more days or a clock moved back resets it to 1, and the same
	/// day leaves it unchanged.
	/// </summary>
	private void CalculateTimeToAddCoins(DateTime d1 ,DateTime d2, int day1, int day2){
		int interval = (d2.Date - d1.Date).Days;
		
		if(interval == 1 && getBonus == 1){
			continuousLoginDay ++;
			if(continuousLoginDay > 7){
				continuousLoginDay = 1;
			}
			getBonus = 0;
			PlayerPrefs.SetInt("getBonus", 0);
			
			PlayerPrefs.SetInt("continuousLoginDay", continuousLoginDay);
			
		}else if(interval > 1 || interval < 0){
			continuousLoginDay = 1;
			getBonus = 0;
			PlayerPrefs.SetInt("getBonus", 0);
			PlayerPrefs.SetInt("continuousLoginDay", 1);						
		}
		PlayerPrefs.Save();
	}
	
	public void GetBonus(){		
        string currentDateTime = System.DateTime.Now.ToString();

		// CheckLogin compares against this stored time on the next launch.
		PlayerPrefs.SetString("Date" ,currentDateTime);
		PlayerPrefs.SetInt("getBonus" ,1);
		PlayerPrefs.SetInt("continuousLoginDay" ,continuousLoginDay);
		
		loginPage.SetActive(false);
		
		SaveLoad tempSave = transform.root.GetComponent<SaveLoad>();
		
		// Day n pays rewardData[n-1] coins; day 7 also adds 3 diamonds.
		switch(continuousLoginDay){
			case 1:
			tempSave.coin_number += rewardData[0];
			break;
			
			case 2:
			tempSave.coin_number += rewardData[1];
			break;
			
			case 3:
			tempSave.coin_number += rewardData[2];
			break;
			
			case 4:
			tempSave.coin_number += rewardData[3];
			break;
			
			case 5:
			tempSave.coin_number += rewardData[4];
			break;
			
			case 6:
			tempSave.coin_number += rewardData[5];
			break;
			
			case 7:
			tempSave.coin_number += rewardData[6];
			tempSave.diamond_number += 3;			
			break;
		}
		//Save data
		tempSave.Save_pack();
		
		int tempIndex = continuousLoginDay - 1;

		Debug.Log(string.Format("获得奖励,金币:{0},钻石:{1}", rewardData[tempIndex],0));
		privilegePage.SetActive(true);
		// Passes the 0-based day, so day 1 opens privilege 0.
		privilegePage.GetComponent<WeaponPrivilege>().ShowPrivilege(continuousLoginDay - 1);
		
	}

	public void ShowLoginBonus(int dayNum){		
		loginPage.SetActive(true);
        HideBtn();
		// Needs at least eight sprites because i+1 reaches 7. Each other day dims both its own
		// sprite and the next, and the chosen day is set back to full alpha afterwards, so only
		// that day stays lit. Day 7 also lights the sprite after it.
		for(int i = 0 ; i < 7 ; i ++){
			if(i+1 == dayNum){
				if(i+1 == 7){
					rewardSprite[i + 1].alpha = 1f;
				}
				rewardSprite[i].alpha = 1f;
			}else{
				rewardSprite[i].alpha = 0.2f;
				rewardSprite[i+1].alpha = 0.2f;
			}
		}
		
	}
	
}
