/*
 * Camera behaviour whose Start and Update are empty.
 */
using UnityEngine;

public class topVeiwCamera : MonoBehaviour {

	void Start () 
	{

	}

	void Update () {
		
	}
}
