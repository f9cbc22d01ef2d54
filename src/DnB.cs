/*
 * Plays music from a time stored in PlayerPrefs. It fades the volume in toward 0.85 while enabled
 * and mutes it when disabled, and a top-right button toggles and saves that setting.
 */
using UnityEngine;

public class DnB : MonoBehaviour {

	public int set_start1;
	public float vol1;
	public int enabled1;
	public GUIStyle Style1;
	
	// Use this for initialization
	void Start () {
		audio.time = PlayerPrefs.GetFloat("audioDnB1");
		enabled1 = PlayerPrefs.GetInt("EnabledMusic");
	
	}
	
	// Update is called once per frame
	void Update () {
	// Adds 0.0025 per frame, so from 0 it takes 340 frames to pass 0.85.
	if(vol1<0.85f && enabled1!=0){
		vol1+=0.0025f;
		audio.volume=vol1;
		}
		if(enabled1==0){
		vol1=0;
		audio.volume=vol1;
		}
		
	}
	void OnGUI () {
	if(enabled1==1){
	GUI.color=Color.green;
	if(GUI.Button(new Rect(Screen.width-100,0,100,50),"music on")){
	enabled1=0;
	PlayerPrefs.SetInt("EnabledMusic", 0);
	}
	}else 
	if(GUI.Button(new Rect(Screen.width-100,0,100,50),"music off")){
	enabled1=1;
	PlayerPrefs.SetInt("EnabledMusic", 1);
	}
	GUI.color=Color.white;
	}
	
	}
