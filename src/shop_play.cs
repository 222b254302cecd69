/*
 * Animates a UISprite by stepping through eight sprite names, one every delay_time seconds, and
 * wrapping to the first after the last.
 */
using UnityEngine;

public class shop_play : MonoBehaviour {
    
    public string[] play_list;

    private int play_index;

    private float temp_delay_time;
    public float delay_time = 1;

    void Start()
    {
        temp_delay_time = delay_time;
        play_list = new string[] {"zhujiao1","zhujiao2","zhujiao3",
                                     "zhujiao4","zhujiao5",
                                     "zhujiao6",
                                     "zhujiao7",
                                     "zhujiao8"};
    }
    void Update()
    {
        if (temp_delay_time > 0)
        {
            temp_delay_time -= Time.deltaTime;
        }
        else
        {
            temp_delay_time = delay_time;
            // After the eighth name the index returns to 0; with delay_time 1 a full loop takes 8
            // seconds, and the first change comes after one delay.
            if (play_index < play_list.Length)
            {
                gameObject.GetComponent<UISprite>().spriteName = play_list[play_index];
                play_index++;
            }
            else
            {
                play_index = 0;
                gameObject.GetComponent<UISprite>().spriteName = play_list[play_index];
                play_index++;
            }
        }

    }

}
