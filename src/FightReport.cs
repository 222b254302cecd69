/*
 * Turns a fight's shot counters and start and end times into the win or loss result screen, and
 * pays the matching reward into SaveLoad. Other code fills shootBulletCount, hitCount, beginTime
 * and endTime, then calls ReportLevel when the fight ends. A win looks up a time bracket and shows
 * its coin and diamond prize, but only flags it. Update credits and saves the flagged prize on a
 * later frame, then latches so it is credited once per component lifetime. A loss shows its stats
 * and credits a flat 200 coins straight away.
 */
using UnityEngine;

public class FightReport : MonoBehaviour {

    public static FightReport Instance;

    /// <summary>
    /// Time bounds in seconds, highest first. ReportLevel reads indices 0 to 5, so at least six
    /// entries are needed; bracket i runs from timeLevel[i+1] up to timeLevel[i].
    /// </summary>
    public float[] timeLevel;
    public float[] hitRate;
    /// <summary>
    /// Indexed by the bracket ReportLevel finds, so rewardCoin and rewarddiamond each need at least
    /// five entries.
    /// </summary>
    public int[] rewardCoin;
	public int[] rewarddiamond;

    public int shootBulletCount;
    public int hitCount;
	public float beginTime;
	public float endTime;

	/// <summary>
	/// Set false in Start and latched true after the first saved win reward, so later frames never
	/// credit again.
	/// </summary>
	private bool enableSaveData;	
	private bool saveReward;
	private int index;

    public GameObject WinPage;
    public GameObject LostPage;

    GameObject winFightTimeLabel;
	GameObject failFightTimeLabel;
	
	GameObject winHitRateLabel;
	GameObject failHitRateLabel;
	
	GameObject winShootBulletsLabel;
	GameObject failShootBulletsLabel;


    void Awake() {
        Instance = this;
    }

	void Start(){
		enableSaveData = false;
	}


	public string GetHitRate(){
		// Percentage of shots that hit, with zero shots giving 0 instead of dividing by zero; 7
		// hits out of 20 shots gives "35.0%".
		float tempRate = shootBulletCount == 0 ? 0f : (float)hitCount / (float)shootBulletCount * 100f;
		return tempRate.ToString("0.0") + "%";
	}

    public int ReportLevel(bool isWin) {
		
		float tempSecond = endTime - beginTime;
		float rate;
		if(shootBulletCount == 0){
			rate = 0f;
		}else{
			rate = ((float)hitCount / (float)shootBulletCount) * 100f;
		}

        if (isWin) {
            WinPage = GameObject.FindGameObjectWithTag("win");

            winFightTimeLabel = WinPage.transform.FindChild("currentkill/fightTimeLabel").gameObject;
			winHitRateLabel = WinPage.transform.FindChild("currentkill/hitRateLabel").gameObject;
			winShootBulletsLabel = WinPage.transform.FindChild("currentkill/bulletsLabel").gameObject;

            // Cuts the seconds at the decimal point instead of rounding, so 83.7 shows as "83 S".
            winFightTimeLabel.transform.GetComponent<UILabel>().text = tempSecond.ToString().Split('.')[0] + " S";
			winShootBulletsLabel.transform.GetComponent<UILabel>().text = shootBulletCount.ToString();
			winHitRateLabel.transform.GetComponent<UILabel>().text = rate.ToString("0.0") + "%";
			
            for (int i = 0; i < 5; i++) {
                // Example: bounds {300,240,180,120,60,0} and 150 seconds match i=2, since 180 >=
                // 150 >= 120. A value exactly on a bound, such as 180, matches the earlier bracket
                // i=1 first.
                if (tempSecond <= timeLevel[i] && tempSecond >= timeLevel[i + 1]) {                  
				    WinPage.gameObject.transform.FindChild("currentPack/diamondText").transform.
					GetComponent<UILabel>().text = rewarddiamond[i].ToString();
					
					WinPage.gameObject.transform.FindChild("currentPack/coinText").transform.
					GetComponent<UILabel>().text = rewardCoin[i].ToString();
					
					saveReward = true;
					index = i;
					return i;
                }
            }
            // No bracket matched, so nothing is shown or saved, and the caller cannot tell this
            // result from bracket 0.
            return 0;

        } else {
		    LostPage = GameObject.FindGameObjectWithTag("lost");

		    LostPage.transform.FindChild("Lostground/KillCountLabel").GetComponent<UILabel>().text 
			= LostPage.transform.root.GetComponent<UpdateNUI>().kill_enemy.ToString();
			failFightTimeLabel = LostPage.transform.FindChild("Lostground/FightTimeLabel").gameObject;
			failHitRateLabel = LostPage.transform.FindChild("Lostground/HitRateLabel").gameObject;
			failShootBulletsLabel = LostPage.transform.FindChild("Lostground/BulletsLabel").gameObject;
			
			failFightTimeLabel.transform.GetComponent<UILabel>().text = tempSecond.ToString().Split('.')[0] + " S";
			failShootBulletsLabel.transform.GetComponent<UILabel>().text = shootBulletCount.ToString();
			failHitRateLabel.transform.GetComponent<UILabel>().text = rate.ToString("0.0") + "%";
			
			GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().PlayStorySound(25);

            // Unlike the win path, the loss reward is credited and saved here, without waiting for
            // Update.
            LostPage.transform.root.GetComponent<SaveLoad>().coin_number += 200;            
            LostPage.transform.root.GetComponent<SaveLoad>().Save_pack();
		    return 0;
        }        
    }

	void Update(){
		if(!enableSaveData){
			// Picks up the prize flagged by ReportLevel; saveData clears saveReward and
			// enableSaveData blocks any repeat.
			if(saveReward){
				GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().PlayStorySound(25);
				saveData(index);
				enableSaveData = true;
			}
		}			
	}

	void saveData(int index){
		WinPage = GameObject.FindGameObjectWithTag("win");
		WinPage.transform.root.GetComponent<SaveLoad>().diamond_number += rewarddiamond[index];
		
		WinPage.transform.root.GetComponent<SaveLoad>().coin_number += rewardCoin[index];
		
		WinPage.transform.root.GetComponent<SaveLoad>().Save_pack();
		
		saveReward = false;
	}
	
}
