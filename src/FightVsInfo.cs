/*
 * Holds one shared set of versus-match numbers, created on the first GetInstance call and kept for
 * the whole run: ammo, health, cloak seconds and cloak state. InitFightVsInfo restores the
 * starting values and, if an UpdateUIData is found, resets its overlays. Shoot, BeHit and
 * SubtractHealth each take one unit, but only while the count is above zero. SetHideState toggles
 * the cloak while cloak time remains.
 */
using UnityEngine;

public class FightVsInfo {
    private static FightVsInfo _instance;
    public float bulletNum = 50;
    public float healthNumb = 35;
    public float hideTime = 30;
    public bool hideState = false;
    public static FightVsInfo GetInstance() {
        if (_instance==null) {
            _instance = new FightVsInfo();
        }
        return _instance;
    }

    public void InitFightVsInfo() {
        bulletNum = 50;
        healthNumb = 35;
        hideTime = 30;
        hideState = false;
        // UpdateUIData may not be in the scene yet, so its overlays are reset only when one is
        // found.
        if (UpdateUIData.GetInstance())
        {
            UpdateUIData.GetInstance().ShowHalfHealth(false, 4);
            UpdateUIData.GetInstance().ChangeHideImage(false);
            UpdateUIData.GetInstance().InitHideTexture();

        }
    }

    public void ResetBullet() {
        bulletNum = 50;
    }

    public bool Shoot() {
        if (GetBulletState())
        {
            bulletNum -= 1;
            return true;
        }
        else {
            return false;
        }      
    }

    public bool BeHit() {
        if (GetHealthState())
        {
            healthNumb -= 1;
            return true;
        }
        else {
            return false;
        }
    }

    private bool GetBulletState() {
        if (bulletNum>0)
        {
            return true;
        }
        else {
            return false;
        }
    }

    public bool SubtractHealth() {
        if (GetHealthState())
        {
            healthNumb -=1;
            if (healthNumb<=10)
            {
                // Picks the crack overlay from the remaining health: 10 gives (10-2)/2 = 4, 3
                // gives 0, and 1 gives -0.5, which the int cast truncates to 0.
                UpdateUIData.GetInstance().ShowHalfHealth(true, (int)((healthNumb-2)/2));
                SDKController.GetInstance().PlaySound(4);
            }          
            // Returns false on the hit that brings health to 0.
            return healthNumb>0;
        }
        // Reached only when health was already 0 or below.
        SDKController.GetInstance().PlaySound(6);
        return false;
    }

    public bool SetHideState() {
        if (hideTime <= 0)
        {
            return false;
        }
        hideState = !hideState; 
        UpdateUIData.GetInstance().ChangeHideImage(hideState);
        return true;
    }

    public float GetHealthNum() {
        return healthNumb;
    }

    private bool GetHealthState() {
        if (healthNumb > 0)
        {
            return true;
        }
        else {
            return false;
        }
    }
}
