using UnityEngine;

[RequireComponent(typeof(CharacterMotor))]
[AddComponentMenu("Character/FPS Input Controller")]
public class FPSInputController : MonoBehaviour
{
	private CharacterMotor motor;
	public VarBufferScr bfcar1;
	
	// Use this for initialization
	void Awake ()
	{
		motor = GetComponent<CharacterMotor>();
	}
	
	// Update is called once per frame
	void  Update (){
	
		// Get the input vector from kayboard or analog stick
		Vector3 directionVector = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		
		// The zero check keeps the division below from dividing by a zero length.
		if (directionVector != Vector3.zero) {
			// Get the length of the directon vector and then normalize it
			// Dividing by the length is cheaper than normalizing when we already have the length anyway
			float directionLength = directionVector.magnitude;
			directionVector = directionVector / directionLength;
			
			// Make sure the length is no bigger than 1
			directionLength = Mathf.Min(1, directionLength);
			
			// Make the input vector more sensitive towards the extremes and less sensitive in the middle
			// This makes it easier to control slow speeds when using analog sticks
			directionLength = directionLength * directionLength;
			
			// Multiply the normalized direction vector by the modified length
			directionVector = directionVector * directionLength;
		}
		
		// Apply the direction to the CharacterMotor
		motor.inputMoveDirection = transform.rotation * directionVector;
		motor.inputJump = Input.GetButton("Jump");


		// out1 works as a one-shot handshake: 1 asks for a move, and 2 marks it as done so the
		// move does not repeat every frame.
		if(bfcar1.out1==1){
		// Places this controller 8 units up and 8 along x from outpos1.
		gameObject.transform.position = bfcar1.outpos1.position+ new Vector3(8,8,0);
		bfcar1.out1=2;
		}
	}
}
