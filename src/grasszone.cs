/*
 * Plays a random clip while a rigidbody stays in the trigger, at most once per one-second timer
 * window and never while the source is playing; volume is 0.02 times speed, capped at 1, times
 * volume1.
 */
using UnityEngine;

public class grasszone : MonoBehaviour {

	public AudioClip[] aclips;
	public float volume1 =1;
	private bool pl1;
	private float timer1;
	
	public AudioClip GetAudio() {
		AudioClip aclip = aclips[Random.Range(0,aclips.Length)];
		return aclip;
	}
	// Update is called once per frame
	void Update () {
	timer1+=Time.deltaTime;
	if(timer1>1){
	pl1=false;
	timer1=0;
	}
	}
	
	void OnTriggerStay (Collider other) {
	if(!audio.isPlaying && !pl1 && other.rigidbody){
	audio.volume=Mathf.Clamp(other.rigidbody.velocity.magnitude*0.02f,0,1)*volume1;
	audio.PlayOneShot(GetAudio());
	pl1=true;
	}
	}
}
