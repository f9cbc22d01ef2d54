using UnityEngine;

public class clothwind : MonoBehaviour {

	public Rigidbody carbody;
	float vol1;
	float vol2;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	
	// Volume follows speed cubed like bigwind, but with a flatter pitch of 0.5 + 0.7 × vol1.
	vol1 = carbody.velocity.magnitude*carbody.velocity.magnitude*carbody.velocity.magnitude*0.000002f;
	vol1 = Mathf.Clamp(vol1, 0, 1);
	
	audio.volume=vol1;
	audio.pitch=vol1*0.7f+0.5f;
	
	}
}
