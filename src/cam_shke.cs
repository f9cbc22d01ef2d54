/*
 * Jitters the object's rotation around par1's rotation in proportion to the rigidbody's speed.
 * Intensity is 0.01 times speed times shake1, and shaking starts above 0.3, which is a speed of 30
 * when shake1 is 1.
 */
using UnityEngine;

public class cam_shke : MonoBehaviour {

	public Quaternion originRotation;
	public float shake_decay;
	public float shake_intensity;
	public float shake1=1;
	public Transform par1;
	public Rigidbody bodyis1;
	
	void Start () {
		shake_intensity = 0.00001f;
		shake_decay = 0.02f;
	}
	
	void Update () {
		
		// Uses the intensity from the previous frame; x, y and z each get noise of up to 0.004
		// times it, while w is kept.
		if(shake_intensity > 0.3){transform.rotation = new Quaternion(par1.transform.rotation.x + Random.Range(-shake_intensity, shake_intensity) * .004f,
			par1.transform.rotation.y + Random.Range(-shake_intensity, shake_intensity) * .004f,
			par1.transform.rotation.z + Random.Range(-shake_intensity, shake_intensity) * .004f,
			par1.transform.rotation.w);
			}
		shake_intensity = bodyis1.rigidbody.velocity.magnitude*0.01f*shake1;
	}
}
