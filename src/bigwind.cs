using UnityEngine;

public class bigwind : MonoBehaviour {

	public Rigidbody carbody;
	float vol1;
	float vol2;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	
	// Volume rises with speed cubed: at 50 it is 0.25 and at 79 about 1, where it is capped.
	vol1 = carbody.velocity.magnitude*carbody.velocity.magnitude*carbody.velocity.magnitude*0.000002f;
	vol1 = Mathf.Clamp(vol1, 0, 1);
	
	audio.volume=vol1;
	audio.pitch=vol1*2+0.2f;
	
	}
}
