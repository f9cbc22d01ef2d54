using UnityEngine;

public class VarBufferScr : MonoBehaviour {
	
	//settings
	public float fork_spring1;
	public float fork_damping1;
	public int half_real;
	public bool half_real_switch;
	
	//rider
	public int out1;
	public Transform outpos1;
	public bool moviemode;
	public bool crashed1;
	public bool twodmode;
	public float var1;
	public float bunny;
	
	//race
	public float timer1;
	public int finishtrig;
	public int difficulty1;
	public string difficulty2;
	public int scorex1;
	public int multiplierx1;
	public int dividerx1;
	public int secret1;
	public int main_start_lockerx1;
	
	// Update is called once per frame
	void Update () {
		// The ride time counts from the level's load until the finish.
		if(finishtrig!=1)
		timer1+=Time.deltaTime;
		// The fork and Half-Real settings stay saved, so a change lasts over a reload and into the
		// next start.
		PlayerPrefs.SetFloat("fork_spring1",fork_spring1);
		PlayerPrefs.SetFloat("fork_damping1",fork_damping1);
		PlayerPrefs.SetInt("half_real",half_real);
	}
	
	/// <summary>
	/// The rider's time at the finish becomes the time that the finish panel shows.
	/// </summary>
	public void SetFinish1 (float time){
		timer1=time;
	}
	
	/// <summary>
	/// Marks the crash, which makes Car_controller drop the ragdoll.
	/// </summary>
	public void SetCrashpos1 (){
		crashed1=true;
	}
}
