/*
 * Runs one waypoint on the player's route, and current_kind sets what it does. A start point
 * places the player and sets it moving; a plain point just stops the player. A route point spawns
 * pickups and a wave of enemies, and completes once allEnemy have appeared and the area is clear.
 * CreatePick must run first: it sorts child markers by tag into spawn, pickup, boss and Suotou
 * references, hides their renderers, subscribes to player rebirth and places towers. Update runs
 * the handler while can_in is set and FPSDemoMain's pointIndex has not passed route_number;
 * finishing clears can_in, and rebirth at this route_number sets it again.
 */
using UnityEngine;
using System.Collections.Generic;

public class Target : MonoBehaviour {
    public enum target_kind{start,route,point};
    public target_kind current_kind;
    private bool debug=false;
    //是否是最后一个Finish
    public bool isGameEndPoint;
    public FinishEffect finish;
    public bool showBossTip;
    public int storyId;
    public string story_str="";
    public string tip_str=string.Empty;
    public int route_number;                                 
    /// <summary>
    /// Gate for Update's handlers, cleared when the point is done and set again by PlayerReborn.
    /// </summary>
    public bool can_in=true;

    /// <summary>
    /// Live enemies counted by Detection_enemy must stay below this for spawning to continue; Start
    /// adds one when a boss is set.
    /// </summary>
    public int maxEnemy=4;
    /// <summary>
    /// The boss appears with the first spawn that still leaves at least this many to come, e.g.
    /// with allEnemy 10 and limit 2 that is the very first spawn, since 9 remain.
    /// </summary>
    public int bossApperLimit=2;
    //出现的敌人总数
    public int allEnemy=10;
    //boss出现的轮次
    public int bossShowCount=2;
    /// <summary>
    /// Seconds between spawn attempts, accumulated in spawnTimer.
    /// </summary>
    public float SpawnInterval=2.0f;
    public float Detection_range=10.0f;
    
    public GameObject player;
    public GameObject[] spawnEnemy;
    public GameObject spawnBoss;
    /// <summary>
    /// One weight for each entry of spawnEnemy, used by spawn_enemy's highest-draw choice.
    /// </summary>
    public int[] spawnEnemyRate;
    private int CurrentEnemy = 0;
    /// <summary>
    /// Enemies still to spawn in this wave; handle_route fills it from allEnemy when the player
    /// arrives.
    /// </summary>
    private int remainEnemy = 0;
    private float spawnTimer ;

    public int All_pick_number = 1;
    public GameObject pick_object;
    //可掉落物品概率
    public int[] pick_rate = new int[] {25,25,25,25};
    public GameObject tower_object;
    public int All_tower_number = 1;
    public bool mustCreateArmor = false;
    public float armorNumber=200;

    /// <summary>
    /// Round-robin index into enemyPoints, wrapped at maxEnemyPointNumber.
    /// </summary>
    private int enemyPointNumber=0;
    private int maxEnemyPointNumber=0;
    private bool showOnce=true;
    //保存僵尸出现点
    public List<Transform> pickPoints  = new List<Transform>();
    public List<Transform> enemyPoints=new List<Transform>();
    public Transform bossPoint;
    public Transform specialEnemy;
    public int specialCount=8;
    /// <summary>
    /// Index of the last pick point given a tower, -1 before any.
    /// </summary>
    private int towerPoint = -1;
    public SuoTouManager suotouM;
    /// <summary>
    /// Last chosen pick point, passed back into GameData.RandomValue for the next choice.
    /// </summary>
    private int pickPoint = 0;
    /// <summary>
    /// Countdown for the loading-time sweep; starting at 0 makes the first sweep run at once.
    /// </summary>
    private float delayTime=0;

    void Start () {
        // Starting at SpawnInterval lets the first spawn check pass without waiting.
        spawnTimer=SpawnInterval;
        debug=SDKController.GetInstance().IsDebugEnmy();
        if (debug)
        {
            allEnemy = 1;
        }
        if( spawnBoss != null )
        {
            maxEnemy++;
        }
        // Special enemies are added to the total, e.g. 10 and 8 give 18 spawns, of which at most 8
        // are special.
        if( specialEnemy != null && specialCount > 0 )
        {
            allEnemy += specialCount;
        }
    }
    private void PlayerReborn(int route)
    {
        // Opens this point again only when the player is reborn at its own route_number.
        if( route == route_number )
        {
            UnityEngine.Debug.Log( string.Format( "玩家在当前点：{0}复活", route_number ) );
            can_in = true;
        }
    }
    public void CreatePick()
    {        
        playerAIController.PlayerReborn += PlayerReborn;
        GetComponent<MeshRenderer>().enabled=false;
        // Only active children are sorted: Spawn ones become enemy points in hierarchy order, pick
        // ones pickup points, a Finish one the boss point and a Suotou one the manager. Renderers
        // are hidden on every child not named suotou, active or not.
        foreach (Transform t in transform)
        {
            if (t.gameObject.activeSelf)
            {
                if (t.tag == "Spawn") enemyPoints.Add(t);
                else if (t.tag == "pick") pickPoints.Add(t);
                else if( t.tag == "Finish" )
                    bossPoint = t;
                else if( t.tag == "Suotou" )
                {
                    suotouM = t.GetComponent<SuoTouManager>();
                }
            }
            if( t.name != "suotou" )
            {
                t.gameObject.GetComponent<MeshRenderer>().enabled = false;
            }
             
        }

        if( suotouM != null )
        {
            suotouM.gameObject.SetActive( true );
        }
        // A route point with mustCreateArmor gets one extra pickup, the armor that Load_pick
        // places first.
        if (current_kind == target_kind.route && pick_object != null&&mustCreateArmor)
        {
            All_pick_number++;
        }
        if( current_kind == target_kind.point && tower_object != null )
        {
            Load_tower();
        }
        // Fixes the wrap length for spawn_enemy's round robin.
        maxEnemyPointNumber = enemyPoints.Count;
    }
    void Load_pick()
    {
        if( pickPoints.Count < 0||pick_object==null )
        {
            return;
        }
        for (int i = 0; i < All_pick_number; i++)
        {
            pickPoint = GameData.RandomValue( pickPoint, 0, pickPoints.Count );
            if( route_number == 4 )
            {
                UnityEngine.Debug.Log( "RangePoint:" + pickPoint + " PickPoints count:" + pickPoints.Count );
            }
            int maxValue = 0;
            int tempIndex = 0;
            // Each rate draws a value below itself and the highest draw wins, with ties going to
            // the earlier index, so a larger rate is likelier but not in proportion; with four 25s
            // the chances are close to equal.
            for( int j = 0; j < pick_rate.Length; j++ )
            {
                int pr = Random.Range( 0, pick_rate[j] );
                if( pr > maxValue )
                {
                    maxValue = pr;
                    tempIndex = j;
                }
            }
            Transform point;
            // An index outside pickPoints logs this point and stops placing any further pickups.
            try
            {
                point = pickPoints[pickPoint];
            }
            catch
            {
                UnityEngine.Debug.LogError( gameObject.name + " Route Number:" + route_number );
                break;
            }
                Vector3 tempPos=point.position;
                // Each pickup spawns 2.75 units above its point.
                tempPos.y += 2.75f;
            if (pick_object != null)
            {
                GameObject tempObj = Instantiate(pick_object, tempPos, point.rotation) as GameObject;
                tempObj.SetActive( true );
                pick p = tempObj.GetComponent<pick>();
                // With mustCreateArmor the first pickup is always armor.
                if( (i == 0) && mustCreateArmor ) tempIndex = 0;
                bool tipState = SaveLoad.GetInstance().GetPickState( tempIndex );
                if( (i == 0) && mustCreateArmor )
                {
                    // Armor of 500 or more always shows its amount; smaller armor shows its tip
                    // only until it has been seen once.
                    if( armorNumber >= 500 )
                    {
                        p.tipLabelStr = "Armor:" + armorNumber;
                    }
                    else
                    {
                        tipState = SaveLoad.GetInstance().GetPickState( 0 );
                        p.tipLabelStr = tipState ? string.Empty : "Armor";
                    }
                    p.armorNumber=armorNumber;
                    p.current_kind= pick_kind.reborn;
                }
                else
                {
                    switch( tempIndex )
                    {
                        case 0:
                            p.tipLabelStr = tipState ? string.Empty : "Armor";
                            p.armorNumber=armorNumber;
                            p.current_kind= pick_kind.reborn;
                            break;
                        case 1:
                            p.tipLabelStr = tipState ? string.Empty : "Health Kit";
                            p.current_kind = pick_kind.blood;
                            break;
                        case 2:
                            p.tipLabelStr = tipState ? string.Empty : "Grenade";
                            p.current_kind = pick_kind.skill;
                            break;
                        case 3:
                            p.tipLabelStr = tipState ? string.Empty : "Invisible";
                            p.current_kind = pick_kind.hide;
                            break;
                    }
                }
                // Records the type the first time its tip is shown, so later pickups of that type
                // show no tip.
                if(!tipState)
                {
                    SaveLoad.GetInstance().SavePickData( tempIndex );
                }
            }
        }
    }
    private void Load_tower()
    {
        if( All_tower_number > 0 && pickPoints.Count > 0 )
        {
            int rangePoint = Random.Range( 0, pickPoints.Count );

            // Retries recursively until it draws a point other than the last one, unless there is
            // only one pick point.
            if( rangePoint != towerPoint || pickPoints.Count == 1 )
            {
                towerPoint = rangePoint;
                Transform point = pickPoints[rangePoint] ;
                if( tower_object != null && pickPoints.Count > 0 )
                {
                    GameObject tempObj = Instantiate( tower_object, point.position, point.rotation ) as GameObject;
                    tempObj.name = "tower_" + route_number;
                    // Each placed tower lowers the count and recurses, so towers keep being placed
                    // until All_tower_number reaches 0.
                    All_tower_number--;
                    Load_tower();
                }
            }
            else
            {
                Load_tower();
            }
        }
    }
    void Update()
    {
        if( route_number == 0 && showOnce )
        {
            showOnce = false;
            UnityEngine.Debug.LogWarning( "进入到了第一个Target,当前PointIndex的值:" + FPSDemoMain.GetInstance().pointIndex + " Player State:" + player.GetComponent<playerAIController>().current_state );
        }
        // While loading, every 2 seconds removes Enemy-tagged objects and anything whose name
        // contains "tower" within 20 times Detection_range, and skips the handlers.
        if( GameData.Loading )
        {
            delayTime -= Time.deltaTime;
            if( delayTime< 0 )
            {
                Collider[] tempColliders = Physics.OverlapSphere( transform.position, Detection_range * 20 );

                for( int i = 0; i < tempColliders.Length; i++ )
                {
                    if( tempColliders[i].gameObject.tag == "Enemy" )
                    {
                        Destroy( tempColliders[i].gameObject );
                    }
                    else if( tempColliders[i].gameObject.name.Contains( "tower" ) )
                    {
                        Destroy( tempColliders[i].gameObject );
                    }
                }
                delayTime = 2;
            }
            return;
        }
        // Acts while pointIndex is at most route_number, e.g. route 3 reacts for pointIndex 0 to
        // 3.
        if( FPSDemoMain.GetInstance().pointIndex - route_number < 1 )
        {
            if (can_in)
            {
                switch (current_kind)
                {
                    case target_kind.start:
                        handle_start();
                        break;
                    case target_kind.route:
                        handle_route();
                        break;
                    case target_kind.point:
                        handle_point();
                        break;
                }
            }
        }

	}
    private void handle_start()
    {
        UnityEngine.Debug.Log( "当前Player状态为:" + player.GetComponent<playerAIController>().current_state );
        // Moves the player onto this point and sets it moving; clearing can_in makes this a single
        // action.
        player.transform.position = transform.position;
        player.GetComponent<playerAIController>().current_state = player_state.move;
        UnityEngine.Debug.Log( "设定Player的位置，并且调整状态为move,"+player.GetComponent<playerAIController>().current_state );
        can_in = false;
    }
    private void handle_route()
    {
        if (Detection_player())
        {
            // The first frame the player is seen while still moving places pickups, switches the
            // player to fire and fills the wave count; later frames run the spawn loop below.
            if (player.GetComponent<playerAIController>().current_state == player_state.move)
            {
                Load_pick();
                player.GetComponent<playerAIController>().current_state = player_state.fire;
                UnityEngine.Debug.Log( "设置玩家的状态为Fire" + transform.name );
                remainEnemy = allEnemy;
                // A tip shows only while the matching tutorial flag is not 1: the gun flag when
                // device init returned 0, and the button flag otherwise. When the flag is set, the
                // tutorial id is set to 6 instead.
                if( tip_str != string.Empty )
                {
                    if( GameObject.FindGameObjectWithTag( "UI" ).GetComponent<SDKController>().GetInitValue() == 0 )
                    {
                        if( PlayerPrefs.GetInt( GameData.TuorialGunComplete ) != 1 )
                        {
                            player.GetComponent<playerAIController>().tip_str = tip_str;
                            player.GetComponent<playerAIController>().tiping = true;
                        }
                        else
                        {
                            GameObject.FindGameObjectWithTag( "UI" ).transform.FindChild( "Camera" ).GetComponent<NewPlayerTuorial>().TuorialId = 6;
                        }
                    }
                    else
                    {
                        if( PlayerPrefs.GetInt( GameData.TuorialBtnComplete ) != 1 )
                        {
                            player.GetComponent<playerAIController>().tip_str = tip_str;
                            player.GetComponent<playerAIController>().tiping = true;

                        }
                        else
                        {
                            GameObject.FindGameObjectWithTag( "UI" ).transform.FindChild( "Camera" ).GetComponent<NewPlayerTuorial>().TuorialId = 6;
                        }
                    }
                }
            }
            else
			{
				// A spawn is tried only once spawnTimer has reached SpawnInterval; each spawn
				// leaves the timer untouched, so spawns repeat every frame until the live count
				// reaches maxEnemy.
				if( spawnTimer >= SpawnInterval )
				{
					if (remainEnemy > 0)
					{
						// Spawning stops while the live count is at or above maxEnemy; spawnTimer is
						// reset so the next try waits a full interval.
						if ( Detection_enemy() < maxEnemy )
						{
							spawn_enemy ();
                            if( spawnBoss != null && remainEnemy >= bossApperLimit )
                            {
                                Transform point;
                                // Without a Finish child the boss uses a random spawn point.
                                if( bossPoint == null )
                                {
                                    int rangeValue = Random.Range( 0, enemyPoints.Count );
                                    point = enemyPoints[rangeValue];
                                }
                                else
                                {
                                    point = bossPoint;
                                }
                                GameObject boss = Instantiate( spawnBoss, point.position, point.rotation ) as GameObject;
                                boss.SetActive( true );
                                spawnBoss = null;
                            }
						}
						else
						{
							spawnTimer = 0;
						}
					}
					else
					{
						// After the last spawn, the point completes once no Enemy or Suotou
						// objects remain in range; the player then switches to adapt, and the
						// final point also shows the finish tips and effect.
						if( Detection_enemy() < 1 )
						{
							can_in = false;
							player.GetComponent<playerAIController> ().current_state = player_state.adapt;
                            if (isGameEndPoint)
                            {
                                FinishTips.Instance.ShowTips(string.Empty);
                                finish.ShowFinishEffect();
                            }
						}
					}
				}
				else
				{
					spawnTimer += Time.deltaTime;
				}
         }
        }
        else
        {
            // While the player is out of range, Enemy-tagged objects within Detection_range of the
            // point are destroyed each frame.
            Collider[] tempColliders = Physics.OverlapSphere( transform.position, Detection_range);
           
            for (int i = 0; i < tempColliders.Length; i++)
            {
                if (tempColliders[i].gameObject.tag == "Enemy")
                {
                    Destroy(tempColliders[i].gameObject);
                }
            }
        }
    }
     
    private void handle_point()
    {
        if (Detection_player())
        {
            // A plain point only stops the player by switching it to adapt, once.
            can_in = false;
            player.GetComponent<playerAIController>().current_state = player_state.adapt;
        }
    }
    private bool Detection_player()
    {
        // True as soon as any collider tagged Player overlaps the sphere; an object without a
        // collider is never found.
        Collider[] tempColliders = Physics.OverlapSphere(transform.position, Detection_range);
        for (int i = 0; i < tempColliders.Length; i++)
        {
            if (tempColliders[i].gameObject.tag == "Player")
            {

                return true;
            }
        }
        return false;
    }
    private int spawn_enemy()
    {
        if (remainEnemy <= 0||enemyPoints.Count<0)
        {
            return 0;
        }
        int rangeValue=0;
        int rangeIndex=0;
        // Enemy type is chosen the same way as pickups: the highest draw below each weight wins.
        for(int i=0;i<spawnEnemyRate.Length;i++)
        {
            int value=Random.Range(0,spawnEnemyRate[i]);
            if( value > rangeValue )
            {
                rangeValue=value;
                rangeIndex = i;
            }
        }
        // Enemy points are used in turn, e.g. with 3 points the order is 0, 1, 2, 0.
        Transform point = enemyPoints[enemyPointNumber];
        GameObject g = spawnEnemy[rangeIndex];
        if( specialEnemy != null && specialCount > 0 )
        {
            // While specials remain, each spawn has about an even chance to become a special
            // enemy, which still counts against remainEnemy.
            float probability=Random.Range( 0.0f, 99.9f );
            if( probability < 50 )
            {
                g = specialEnemy.gameObject;
                specialCount--;
            }
        }
        GameObject e = Instantiate(g,point.position,point.rotation) as GameObject;
        e.name = g.name + "_" + CurrentEnemy;
        e.SetActive( true );
        CurrentEnemy++;
        remainEnemy--;
        // When the wave's last enemy has spawned, the Suotou manager is told through SetSuoState.
        if(remainEnemy<=0&&suotouM!=null)
        {
            suotouM.SetSuoState();
        }
        enemyPointNumber++;
        enemyPointNumber = enemyPointNumber >= maxEnemyPointNumber ? 0 : enemyPointNumber;
        return 0;
    }

    private int Detection_enemy()
    {
        int tagCount=0;
        // Counts Enemy-tagged colliders within 20 times Detection_range, plus Suotou-tagged ones
        // when a manager exists; an object with several colliders is counted more than once.
        Collider[] tempColliders = Physics.OverlapSphere(transform.position, Detection_range*20);
        for (int i = 0; i < tempColliders.Length; i++)
        {
            if ( tempColliders[i].gameObject.tag == "Enemy" )
            {
                tagCount++;
            }
            if( suotouM != null&&tempColliders[i].gameObject.tag=="Suotou" )
            {
                tagCount++;
            }
        }
        return tagCount;
    }

}
