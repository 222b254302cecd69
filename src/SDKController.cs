/*
 * Turns numeric string commands into gameplay actions, and wraps calls into a Java activity object
 * fetched through a static getInstance call. Commands come from number keys and the right mouse
 * button, or from the device through ReceiveSdkAction. In the fight scene ReceiveSdkAction only
 * stores the latest command in sdkReturnValue and raises sdkReturn for other code to read; in
 * other scenes it parses the command and calls Shoot, ResetBullet, BeHit and the rest directly.
 * Every command is ignored until "88" arrives, and in the editor Start sends "88" itself. On a
 * fatal hit, stopReceive blocks commands until ReturnMultiScene clears it three seconds later.
 */
using UnityEngine;
using System.Collections;

public class SDKController : MonoBehaviour
{
    public AudioSource playArSound;
    public AudioClip[] arSounds;
    public Transform bulletGo, effectGo;
    public Transform firePoint;
    public Transform gameover;
    public DemageShow demageShow;
    public GameObject gunInsertShow;
    public UILabel bulletTip;
    public ShowEndMoviePic showEndPic;
    public UILabel versionLabel;
    /// <summary>
    /// Set by BeHit when health runs out and cleared by ReturnMultiScene; while set, commands
    /// outside the fight scene are dropped.
    /// </summary>
    private bool stopReceive;
    /// <summary>
    /// Cached Java activity object, filled by getJavaObject and reused by DeviceInitialise, the
    /// debug queries and Exit.
    /// </summary>
    private AndroidJavaObject jo;
    /// <summary>
    /// Raised each time a fight-scene command is stored in sdkReturnValue; nothing in this class
    /// lowers it again.
    /// </summary>
    public bool sdkReturn;
    public string sdkReturnValue;
    /// <summary>
    /// Readable result of the last DeviceInitialise call.
    /// </summary>
    public string deviceInitValue;
    private static SDKController _instance;
    /// <summary>
    /// Gate for ReceiveSdkAction, opened by "88" and closed by "99" in the fight scene; Shoot also
    /// reads it to decide whether to show the reload tip.
    /// </summary>
    private bool enableReceive;
   
    /// <summary>
    /// Finds the scene's SDKController on first use and caches it; a null result is not cached, so
    /// the search repeats on the next call.
    /// </summary>
    public static SDKController GetInstance()
    {
        if( _instance == null )
        {
            _instance =  FindObjectOfType( typeof( SDKController )) as SDKController;
        }
        return _instance;
    }
    private void Start()
    {
        // In the editor, sending "88" here opens the command gate so keyboard and mouse input
        // works without a device.
        if( Application.platform==RuntimePlatform.WindowsEditor||Application.platform==RuntimePlatform.OSXEditor )
        {
            ReceiveSdkAction("88");
        }
    }
	/// <summary>
	/// Keys 1 to 8 send the same string commands the device sends, so each one still passes the
	/// enableReceive gate and the scene check.
	/// </summary>
	private void Update() {
	    if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            ReceiveSdkAction("1");
        }
        // The right mouse button reloads once per press.
        if( Input.GetKeyDown( KeyCode.Alpha2 )||Input.GetMouseButtonDown(1) )
        {
            ReceiveSdkAction( "2" );
        }
        if( Input.GetKeyDown( KeyCode.Alpha3 ) )
        {
            ReceiveSdkAction( "3" );
        }
        if( Input.GetKeyDown( KeyCode.Alpha4 ) )
        {
            ReceiveSdkAction( "4" );
        }
        if( Input.GetKeyDown( KeyCode.Alpha5 ) )
        {
            ReceiveSdkAction( "5" );
        }
        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            ReceiveSdkAction("6");
        }
        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            ReceiveSdkAction("7");
        }
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            ReceiveSdkAction("8");
        }
        // Has an effect only on Android once the Java object exists.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Exit();
        }
	}
    /// <summary>
    /// Returns the Java method's code unchanged; 0 is recorded as success and any other value as
    /// failure text, e.g. 3 gives "Resturn 3 Devices Init Failed".
    /// </summary>
    public int DeviceInitialise()
    {
        int value=-1;
        jo = getJavaObject();
        value = jo.Call<int>( "DeviceInitialise" );
        if (value == 0)
        {
            deviceInitValue = "Return 0 Device Init Success";
        }
        else
        {
            deviceInitValue = "Resturn " + value + " Devices Init Failed";
        }
        return value;
    }
    /// <summary>
    /// Returns 0 in the editor without touching the device, otherwise the device's own result;
    /// Target uses 0 to choose the gun tutorial flag over the button one.
    /// </summary>
    public int GetInitValue()
    {
        int value = -1;
        if ( Application.platform==RuntimePlatform.WindowsEditor||Application.platform==RuntimePlatform.OSXEditor )
        {
            value = 0;
        }
        else
        {
            value=DeviceInitialise();
        }
        return value;
    }
    /// <summary>
    /// Caches jo once it is non-null; on platforms other than Android InitJavaObject yields null,
    /// so each call tries again.
    /// </summary>
    public AndroidJavaObject getJavaObject()
    {
        if( jo == null )
        {
            jo = InitJavaObject();
        }
        return jo;
    }
    private AndroidJavaObject InitJavaObject()
    {
        if( Application.platform==RuntimePlatform.Android)
        {
            // The using block disposes only the class handle; the activity object it returns is
            // kept in jo.
            using (var actClass = new AndroidJavaClass("com.talrato.SteelWarrior.UnityPlayerNativeActivity"))
            {
                jo = actClass.CallStatic<AndroidJavaObject>("getInstance");
            }
        }
            return jo;
    }
    /// <summary>
    /// Returns 100000 in the editor, the device's value on Android and 0 elsewhere; SaveLoad grants
    /// this amount of both currencies on first play when it is above 0.
    /// </summary>
    public int GetDebugValue()
    {
        int value=0;
        if ( Application.platform==RuntimePlatform.WindowsEditor||Application.platform==RuntimePlatform.OSXEditor )
        {
            value = 100000;
        }
        if( Application.platform==RuntimePlatform.Android )
        {
            jo = getJavaObject();
            value = jo.CallStatic<int>( "GetDebugValue" );
        }
        return value;
    }
    /// <summary>
    /// Only Android can return true here; Target cuts allEnemy to 1 when it does.
    /// </summary>
    public bool IsDebugEnmy()
    {
        bool value=false;
        if ( Application.platform==RuntimePlatform.OSXEditor )
        {
            value = false;
        }
        if( Application.platform==RuntimePlatform.Android )
        {
            jo = getJavaObject();
            value = jo.CallStatic<bool>( "IsDebugEnmy" );
        }
        return value;
    }
    //pc can debug use
    private void ReceiveSdkAction(string value)
    {
        // Checked before the gate so that "88" itself can open it.
        if( value == "88" )
        {
            enableReceive = true;
        }
        if( !enableReceive )
        {
            return;
        }
        // In the fight scene commands are not run here but handed on through sdkReturnValue and
        // sdkReturn.
        if( transform.GetComponent<UpdateNUI>().current_sence==game_sence.fight )
        {
            if (GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().isTuorialMode)
            {
                // On tutorial step 1 only "88" and "99" are handed on, and every other command is
                // dropped.
                if (GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().TuorialNum == 1)
                {
                    if (value == "88" || value == "99")
                    {
                        sdkReturnValue = value;
                        sdkReturn = true;
                    }
                }
                else
                {
                    sdkReturnValue = value;
                    sdkReturn = true;
                }
            }
            else
            {
                sdkReturnValue = value;
                sdkReturn = true;
            }
            // "99" is handed on first and then closes the gate, so later commands wait for another
            // "88".
            if (value == "99")
            {
                enableReceive = false;
            }
        }
        else
        {
            if (stopReceive)
            {
                return;
            }
            // int.Parse throws on non-numeric text, so commands must be plain integers.
            int key=int.Parse( value );
            switch(key)
            {
                case 1:
                    Shoot();
                    break;
                case 2:
                    ResetBullet();
                    break;
                case 3:
                    ChangeGun();
                    break;
                case 4:
                    SetHide();
                    break;
                case 5:
                    SetHold();
                    break;
                case 6:
                    break;
                case 7:
                    SpecialGun();
                    break;
                case 8:
                    BeHit();
                    break;
                case 88:
                    // On Android this hides the gun insert prompt that "99" opens and initialises
                    // the device again.
                    if( Application.platform==RuntimePlatform.Android ) 
                    {
                        gunInsertShow.SetActive( false );
                        jo = getJavaObject();
                        jo.Call<int>( "DeviceInitialise" );
                    }
                    break;
                case 99:
                    HeadsetPlugPop();
                    break;

            }
        }
    }

    /// <summary>
    /// Stopping first means a new sound cuts off the previous one on the shared AudioSource; index
    /// must lie within arSounds.
    /// </summary>
    public void PlaySound(int index)
    {
            playArSound.Stop();
            playArSound.clip = arSounds[index];
            playArSound.Play();
    }
    //射击方法
    public void  Shoot()
    {
        // FightVsInfo.Shoot decides whether a round was available, and only then do the shot sound
        // and the bullet at firePoint appear.
        if( FightVsInfo.GetInstance().Shoot() )
        {
            PlaySound( 1 );
            Instantiate( bulletGo,firePoint.position,firePoint.rotation );
        }
        else
        {
            // The empty tip appears only while enableReceive is false, which never holds for calls
            // that come through ReceiveSdkAction.
            if( !enableReceive )
            {
                bulletTip.text = "Please use Game Gun shoot after reloading";
                // Skipping a new Invoke while one is pending stops repeated dry shots from
                // stacking timers, so the text clears two seconds after the first one.
                if( !IsInvoking( "ResetTip" ) )
                {
                    Invoke( "ResetTip", 2 );
                }
            }
        }
    }
    private void ResetTip()
    {
        bulletTip.text = string.Empty;
    }
    //装弹按钮
    public void ResetBullet()
    {
        PlaySound( 7 );
        FightVsInfo.GetInstance().ResetBullet();
    }
    //换枪按钮
    public void ChangeGun()
    {
        UnityEngine.Debug.Log( "点击了换枪按钮" );
    }
    public void SetHide()
    {
        // The hide sound plays even when SetHideState refuses; the hide overlay shows only on
        // success.
        PlaySound( 2 );
        if (FightVsInfo.GetInstance().SetHideState()) 
        {		
            demageShow.ShowHide ();	
        }
    }
    public void SetHold()
    {
        UnityEngine.Debug.Log( "点击了Hold按钮" );
    }
    public void SetAudio()
    {
        UnityEngine.Debug.Log( "设定音效开关" );
    }
    public void SpecialGun()
    {
        UnityEngine.Debug.Log( "特殊武器" );
    }
    //被击打后
    public void BeHit()
    {
        // While hidden, a hit only plays sound 3. Otherwise SubtractHealth returning false ends
        // the round: the game-over panel shows, commands stop and the return coroutine starts.
        if(!FightVsInfo.GetInstance().hideState){
            if (!FightVsInfo.GetInstance().SubtractHealth())
            { 
                gameover.gameObject.SetActive( true );
                stopReceive = true;

                StartCoroutine( ReturnMultiScene() );

            } else
            {
                // A hit that is survived spawns the hit effect at the AR camera's local position
                // and shows the damage overlay.
                Vector3 tempPos=GameObject.FindGameObjectWithTag("ArCam").transform.localPosition;
                Instantiate(effectGo,tempPos,Quaternion.identity);
                demageShow.ShowDemage();
            }
        }
        else
        {
            PlaySound(3);
        }
    }

    private void HeadsetPlugPop()
    {
        // The prompt closes after five seconds unless "88" hides it sooner on Android.
        gunInsertShow.SetActive( true );
        Invoke( "CloseGunInsertShow", 5 );
    }
    private void CloseGunInsertShow()
    {
        gunInsertShow.SetActive( false );
    }
    //返回多人场景
    private IEnumerator ReturnMultiScene()
    {
        // After three seconds of game-over display, commands are accepted again, the AR camera
        // closes and the root's UpdateNUI switches to the multi scene.
        yield return new WaitForSeconds( 3 );
        gameover.gameObject.SetActive( false );
        stopReceive = false;
        GameObject.FindGameObjectWithTag("ArCam").GetComponent<deviceCam>().CloseArCam();
        transform.root.GetComponent<UpdateNUI>().current_sence = game_sence.multi;
    }
    public void DeletePlayerPrefs(string value)
    {
        // Any non-empty argument wipes all PlayerPrefs, including SaveLoad's firstPlay flag, so
        // the next start seeds a new save.
        if( !string.IsNullOrEmpty( value ) )
        {
            UnityEngine.Debug.Log( "清空所有数据" );
            PlayerPrefs.DeleteAll();
        }
    }
    public void Exit()
    {
        if( Application.platform==RuntimePlatform.Android )
        {
            if( jo != null )
            {
                jo.Call( "ClickReturn" );
            }
        }
    }
    public void ShowEndPic()
    {
        showEndPic.gameObject.SetActive( true );
        showEndPic.ShowEndPic();
    }
    public void SetAppVersion(string version)
    {
        // Prefixes V, so "1.2" shows as "V1.2".
        versionLabel.text = "V" + version;
    }
}
