// Stand-in for the engine's standard CharacterMotor script, written here from what
// FPSInputController calls: no collisions. Each Update it walks its transform along
// inputMoveDirection; inputJump, while it stands at the height it last landed on, starts a jump
// that falls back to that height.
using UnityEngine;

public class CharacterMotor : MonoBehaviour {
	const float walkSpeed = 6, jumpSpeed = 8, gravity = 20;
	public Vector3 inputMoveDirection;
	public bool inputJump;
	bool jumping;
	float landedY, upSpeed;

	void Update() {
		Vector3 p = transform.position + inputMoveDirection * walkSpeed * Time.deltaTime;
		if(!jumping) {
			landedY = p.y;
			jumping = inputJump;
			upSpeed = jumpSpeed;
		}
		if(jumping) {
			upSpeed -= gravity * Time.deltaTime;
			p.y += upSpeed * Time.deltaTime;
			if(p.y <= landedY) {
				p.y = landedY;
				jumping = false;
			}
		}
		transform.position = p;
	}
}
