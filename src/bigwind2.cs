/*
 * Scales a sound's volume and pitch with the rigidbody's speed and keeps it silent for the first
 * second; vol1 is 0.02 times speed squared, capped at 4.
 */
using UnityEngine;

public class bigwind2 : MonoBehaviour {

	public Rigidbody carbody;
	float vol1;
	float vol2;
	float vollock;
	
	public float volume1=1;
	public float pitch1=1;
	public float minvol1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	if(vollock<100)
	vollock+=Time.deltaTime;
	if(vollock>1)
	vol1 = carbody.velocity.magnitude*carbody.velocity.magnitude*0.02f;
	vol1 = Mathf.Clamp(vol1, 0, 4);
	
	if(vol1>0.001)
	audio.volume=vol1*volume1+minvol1;
	else audio.volume=vol1*volume1;
	// With pitch1 at 1, pitch peaks at 1.1 once vol1 reaches 0.04, which is a speed of about 1.4.
	audio.pitch = Mathf.Clamp(vol1,0,0.04f)*15*pitch1+0.5f;
	
	}
}
