/*
 * Sends the worker object along the workerpath iTween path when something tagged autocol enters
 * this trigger.
 */
using UnityEngine;


public class walkworker : MonoBehaviour {

	public GameObject worker;
	void Start () 
	{
		
	}

	void Update () 
	{ 
		
	}

	void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.tag == "autocol") 
		{
			// The walk takes 6 linear seconds facing along the path, and it calls Out on this
			// object when it finishes.
			iTween.MoveTo (worker, iTween.Hash ("path", iTweenPath.GetPath ("workerpath"), "time", 6f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "orientToPath", true, "delay", 0, "OnComplete", "Out", "onCompleteTarget",gameObject));

		}


	}
}
