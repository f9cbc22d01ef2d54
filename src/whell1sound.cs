using UnityEngine;

public class whell1sound : MonoBehaviour {
	public collision_play cp_grcollider;
	
	public Rigidbody carbody;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// On the ground the volume follows speed, full at 1250. In the air it fades by 0.05 per frame.
	if(cp_grcollider.gr==1)
	audio.volume=carbody.velocity.magnitude*0.0008f;
	else if(audio.volume >0)
	audio.volume=audio.volume-0.05f;
	}
}
