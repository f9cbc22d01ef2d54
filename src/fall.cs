using UnityEngine;

public class fall : MonoBehaviour {

	public AudioClip[] aclips;

	public AudioClip GetAudio() {
		// aclips must not be empty; the int Random.Range excludes the max, so any index is valid.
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
	if(!audio.isPlaying){
	// No new clip starts while one is still playing, which keeps overlapping hits from stacking.
	audio.pitch = Random.Range(0.25f,3f);
		audio.PlayOneShot(GetAudio());
		}
	}
}
