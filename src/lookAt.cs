/*
 * Eases the object to face the target and zooms camera aaa. Holding the right mouse button builds
 * up aaafovplus to widen the view, and holding the left builds it down to narrow it. When neither
 * is held, aaafovplus decays toward 0, and it is added to the field of view every frame.
 */
using UnityEngine;

public class lookAt : MonoBehaviour {


	public Transform target;
	public Camera aaa;


	public float aaafovplus;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () { 

		
		Quaternion rotation=Quaternion.LookRotation(target.position - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 15);
		float aaaup = 4* Time.deltaTime;
		aaa.fieldOfView=aaa.fieldOfView+aaafovplus;
		if(aaafovplus >-0.01f && aaafovplus <0.01f)
		aaafovplus = 0;
		if(Input.GetMouseButton(1) && aaa.fieldOfView<125)
		aaafovplus+=aaaup;
		else if(Input.GetMouseButton(0) && aaa.fieldOfView>30)
		aaafovplus-=aaaup;
		else if(aaafovplus>0)
		aaafovplus-=aaaup;
		else if(aaafovplus<0)
		aaafovplus+=aaaup;

		// The change per frame is capped at 2 degrees, and the field of view is kept between 15
		// and 140.
		aaafovplus = Mathf.Clamp (aaafovplus, -2f,2f);
		aaa.fieldOfView = Mathf.Clamp(aaa.fieldOfView,15,140);
	}
}
