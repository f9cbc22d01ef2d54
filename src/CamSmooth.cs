/*
 * Follows the target from behind each frame: it eases its yaw toward the target's yaw plus 5
 * degrees, sits 5 up and distance back along that yaw, then looks at the target.
 */
using UnityEngine;

public class CamSmooth : MonoBehaviour {

	public Transform target;
	public float smooth = 0.3f;
	public float distance=45;
	public float yVelocity =0.0f;
	
	void Start () {
	
	}
	void Update () {
		float yAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y, target.eulerAngles.y+5, ref yVelocity, smooth);
		Vector3 wantedPosition;
		wantedPosition = new Vector3();
		wantedPosition.x=target.position.x;
		wantedPosition.y=target.position.y;
		wantedPosition.z=target.position.z;
		wantedPosition += Quaternion.Euler(0, yAngle, 0) * new Vector3(0, 5.0f, -distance);
		transform.position =wantedPosition;
		transform.LookAt(target);
		
	} 
	
}
