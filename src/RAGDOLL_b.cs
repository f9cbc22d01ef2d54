using UnityEngine;

public class RAGDOLL_b : MonoBehaviour {

	
	public GameObject RAGDOLL;
	private Animation RAGDOLLanim;
	
	public GameObject RAGDOLLbip;
	private BoxCollider RAGDOLLcollision1;
	
	// Use this for initialization
	void Start () {
	// The animation and collider are fetched here but are not used anywhere in this class.
	RAGDOLLanim = (Animation) RAGDOLL.GetComponent(typeof(Animation));
	RAGDOLLcollision1=(BoxCollider) RAGDOLLbip.GetComponent(typeof(BoxCollider));
	}
	
	// Update is called once per frame
	void Update () {
	}
}
