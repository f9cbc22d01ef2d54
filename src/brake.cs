using UnityEngine;
public class brake : MonoBehaviour {

	public Rigidbody whellbody;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Plays only while the wheel is being braked (angular drag above 10) and still spins faster
	// than 2; the volume ramps by 0.01 per frame.
	if(whellbody.angularDrag>10 && whellbody.angularVelocity.magnitude>2){
	if(audio.volume <1)
	audio.volume=audio.volume+0.01f;
	} else if(audio.volume >0)
	audio.volume=audio.volume-0.01f;
	}
}
