/*
 * Holds references to five cameras, a VarBufferScr and a GameObject, and at start only activates
 * camera_b.
 */
using UnityEngine;

public class Camera_Menager : MonoBehaviour {

	public Camera camera_b;
	public Camera camera_f;
	public Camera camera_movie;
	public Camera camera_dirt;
	public Camera camera_fp;
	public int ccam=1;
	public VarBufferScr bfcar1;
	public GameObject hands1;
	
	void Start () {
	camera_b.gameObject.SetActive(true);
	}
}
