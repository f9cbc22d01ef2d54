/*
 * When the Cube_board collider enters, adds this trigger's score values to the shared VarBufferScr
 * and zeroes each one after use, so each is counted once. The divider only counts while timer1 is
 * under 4, and the multiplier only once a main start locker is set. Values that are not used stay
 * for a later entry.
 */
using UnityEngine;

public class path_score : MonoBehaviour {
	
	public VarBufferScr bfcar1;
	public int score_cost;
	public int score_divider;
	public float score_multiplier1;
	public int score_secret;
	public int main_start_locker=0;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
        if (other.name=="Cube_board") {
			bfcar1.difficulty1=bfcar1.difficulty1+score_cost;
			score_cost=0;
			//------- SECRET
			bfcar1.secret1=bfcar1.secret1+score_secret;
			score_secret=0;
			//------- MAIN START LOCKER
			bfcar1.main_start_lockerx1=bfcar1.main_start_lockerx1+main_start_locker;
			main_start_locker=0;
			if(bfcar1.timer1<4){
			bfcar1.dividerx1=bfcar1.dividerx1+score_divider;
			score_divider=0;
			}
			if(bfcar1.main_start_lockerx1>0){
				// The int cast truncates, so a multiplier of 1 plus 0.7 stays 1.
				bfcar1.multiplierx1=(int)(bfcar1.multiplierx1+score_multiplier1);
				score_multiplier1=0;
			}
        }
   }
}
