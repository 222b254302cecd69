/*
 * Each frame reads item_kind from handle_sence on the same object; any value above -1 starts an
 * async load of level_list at that index.
 */
using UnityEngine;
using System.Collections;

public class load_level : MonoBehaviour
{
	private AsyncOperation async ;
	public string[] level_list;
	int progress;
	int  select_sence = -1;
	IEnumerator loadScene(){
		print (level_list[select_sence]);
        async = Application.LoadLevelAsync(level_list[select_sence]);
        yield return async;
	}

	// Update is called once per frame
	void Update ()
	{
		
		
		select_sence=gameObject.GetComponent<handle_sence>().item_kind;
		if(select_sence>-1){
			print("select_sence:"+select_sence);
            StartCoroutine(loadScene());
            select_sence = -1;
		}
		if(async!=null)
			progress=(int)(async.progress*100f);
		print(progress);
	}
}
