/*
 * Each frame, rotates the object part way toward facing the target, using a Slerp fraction of
 * deltaTime times smoth1.
 */
using UnityEngine;

public class lookAt_maincam : MonoBehaviour {


	public Transform target;
	public float smoth1=15f;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () { 
		
		Quaternion rotation=Quaternion.LookRotation(target.position - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * smoth1);
	}
}
