/*
 * Casts a ray forward from this object each frame, falling back to a point 100 units ahead, and
 * spawns shots and grenades from it. Shots come from the root's playerAIController fire flag;
 * grenades come from Q or an on-screen button.
 */
using UnityEngine;

public class pointerCtrl : MonoBehaviour
{
    public GameObject bullet_mesh;
    public GameObject shoulei_mesh;
    private RaycastHit hitInfo;

    void Start()
    {
        bullet_mesh.transform.position = transform.position;//初始化子弹位置
    }

    void Update()
    {

        hitInfo = new RaycastHit();

        //检测射线击中物体; with no hit, the point is straight ahead
        if (!Physics.Raycast(transform.position, transform.forward, out hitInfo))
            hitInfo.point = transform.position + transform.forward * 100;

        Debug.DrawRay(transform.position, transform.forward, Color.red);//绘制射线向前画线


        // playerAIController also spawns on this flag and clears it, so whichever Update runs
        // first in a frame takes the shot.
        if (transform.root.GetComponent<playerAIController>().fire)//攻击判定
        {
            Vector3 temp_b_pos = transform.position;
            // The bullet spawns 0.1 below this object.
            temp_b_pos.y -= 0.1f;
            GameObject temp_bullet = (GameObject)Instantiate(bullet_mesh, temp_b_pos, transform.rotation);

            temp_bullet.GetComponent<bullet>().target = hitInfo.point;
            transform.root.GetComponent<playerAIController>().fire = false;

        }
        if (Input.GetKeyDown(KeyCode.Q))//使用手雷
        {
            throw_shoulei();
        }
    }

    /// <summary>
    /// Turns this transform toward the last hit point, then pushes the grenade with a fixed force
    /// of 800 along the new forward.
    /// </summary>
    void throw_shoulei()//投掷手雷
    {
        Vector3 temp_b_pos = transform.position;

        GameObject temp_bullet = (GameObject)Instantiate(shoulei_mesh, temp_b_pos, transform.rotation);
        Vector3 hit_target_pos = hitInfo.point;
        transform.rotation = Quaternion.LookRotation(hit_target_pos - transform.position, Vector3.up);
        temp_bullet.GetComponent<Rigidbody>().AddForceAtPosition(transform.forward * 800, transform.position);
    }

    void OnGUI()//摇杆
    {
        // The button sits on the top edge, starting at half the screen width, one sixth wide and
        // one sixth tall.
        if (GUI.Button(new Rect(Screen.width * 3 / 6, 0, Screen.width / 6, Screen.height / 6), "←"))
        {
            throw_shoulei();
        }
    }
}
