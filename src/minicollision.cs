/*
 * When a collider tagged TR enters, plays a random clip with random pitch and a slightly varied
 * volume, once per entry; any exit rearms it.
 */
using UnityEngine;

public class minicollision : MonoBehaviour {

	public AudioClip[] aclips;
	private bool trig1;
	public float volvar1;
	
	public AudioClip GetAudio() {
		AudioClip aclip = aclips[Random.Range(0,aclips.Length)];
		return aclip;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	
	void OnTriggerEnter (Collider other) { 
	if(other.tag == "TR"){
	if(!audio.isPlaying && !trig1){
		// A volvar1 of 0.2 gives a volume between 0.8 and 1.
		audio.volume=Random.Range(1- volvar1,1);
		audio.pitch = Random.Range(0.55f,3f);
		audio.PlayOneShot(GetAudio());
		trig1=true;
		}
		}
	
	}
	void OnTriggerExit(Collider other) {
	trig1=false;
	}
}
