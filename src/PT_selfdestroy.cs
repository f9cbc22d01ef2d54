/*
 * Destroys its GameObject once the attached ParticleSystem is no longer alive, meaning it has
 * stopped emitting and has no particles left.
 */
using UnityEngine;

public class PT_selfdestroy : MonoBehaviour {

	private ParticleSystem ps;
	
	void Start () {
	ps = (ParticleSystem) GetComponent(typeof(ParticleSystem));
	}

	void Update () {
	 if (ps && !ps.IsAlive())
            Destroy(gameObject);
	}
}
