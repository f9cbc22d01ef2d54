using UnityEngine;

public class c : MonoBehaviour {
	
	public Car_controller CarScript;
	public VarBufferScr bfcar1;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Only the collider named Cube_board counts as reaching the finish.
	/// </summary>
	void OnTriggerEnter(Collider other) {
        if (other.name=="Cube_board") {
          bfcar1.finishtrig=1;
          CarScript.camtrig=1;
        }
   }
}
