using UnityEngine;

public class bigwind3 : MonoBehaviour {

	public Rigidbody carbody;
	float vol1;
	float vol2;
	float vollock;
	
	public float volume1=1;
	public float pitch1=1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	if(vollock<100)
	vollock+=Time.deltaTime;
	// Muted for the first second. vol1 is 0.02 times speed squared, capped at 4.
	if(vollock>1)
	vol1 = carbody.velocity.magnitude*carbody.velocity.magnitude*0.02f;
	vol1 = Mathf.Clamp(vol1, 0, 4);
	
	
	audio.volume=vol1*volume1;
	audio.pitch=vol1*15*pitch1+0.5f;
	}
}
