using UnityEngine;

public class whell_backsound : MonoBehaviour {

	public Rigidbody carbody;
	public Rigidbody whellbody;
	private float vel1;
	
	public float volume1;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	audio.volume=carbody.velocity.magnitude*0.005f*volume1;
	vel1=whellbody.angularVelocity.magnitude;
	// Wheel spin is capped at 75, so pitch runs from 0.4 to 4.15.
	vel1=Mathf.Clamp(vel1,0,75);
	audio.pitch=vel1*0.05f+0.4f;
	}
}
