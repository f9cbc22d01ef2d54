/*
 * Records contact state for other scripts such as whell1sound. gr is 1 while touching and 0 after
 * leaving, gr2 latches to 1 after any impact faster than 35, and maxcolla keeps the largest impact
 * force seen.
 */
using UnityEngine;

public class collision_play : MonoBehaviour {
	
	public float colla = 0.001f;
	public float maxcolla = 0.001f;
	public int gr=0;
	public int gr2=0;
	public Vector3 vcollground;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnCollisionEnter(Collision collision){
		ContactPoint contact = collision.contacts[0];
		Quaternion rot = Quaternion.FromToRotation(Vector3.up,contact.normal);
		Vector3 pos = contact.point;
		colla = collision.impactForceSum.magnitude; 
		if(colla > maxcolla) maxcolla = colla;
		if(collision.relativeVelocity.magnitude>35) gr2=1;
		gr = 1;	
	}
	void OnCollisionExit(Collision collisionInfo) {
    	gr=0;
	}
	void OnCollisionStay(Collision collisionInfo) {
    	// While the contact lasts, stores the first contact's normal on each physics step.
    	vcollground = collisionInfo.contacts[0].normal;
    	gr=1;
	}
}
