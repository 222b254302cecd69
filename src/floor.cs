/*
 * Raises a floor piece: beActive counts calls up to 2, and only the first call plays its
 * animation.
 */
using UnityEngine;

public class floor : MonoBehaviour {

    public int level;     //指示当前地板处于为知 
    private float up_speed = 0.062f;
	void Start () {
	
	}

    public void beActive()
    {
        if (level < 2)
        {
            //指示当前为第一次调用，触发动画
            if (level == 0)
            {
                animation["up1"].speed = up_speed;
                // The up clip runs 1.6 times slower than up1.
                animation["up"].speed = up_speed / 1.6f;
                gameObject.GetComponent<Animation>().Play();
            }
            level += 1;
        }
    }

}
