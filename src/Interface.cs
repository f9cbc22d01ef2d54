/*
 * Drives the race HUD and the in-game menu. Update places the car once, at the spawn point whose
 * index is saved in PlayerPrefs. On each pass, OnGUI draws the speed and tilt bars, the finish box
 * with its score, the spawn picker, the fade-in overlay and the menu toggle. Choosing a spawn
 * saves its index and loads level 0, where Update uses it. Scores and settings live on the shared
 * VarBufferScr, which path_score triggers fill in.
 */
using UnityEngine;

public class Interface : MonoBehaviour {
	
	public Car_controller car1;
	public Transform car1_position;
	public VarBufferScr bfcar1;
	public GameObject Helper_Meters;
	public GUIStyle BigFontStyle;
	public GUIStyle GREENFontStyle;
	
	//start pos
	public bool sw_spown;
	public int spown_num;
	public Transform[] spown;
	
	//mod
	public bool setpos1;
	public float velocity1;
	public bool vsyncswitch1;
	
	//blackout
	public Texture2D fadeOutTexture;
	public float fadeSpeed = 0.2f;
	private int drawDepth = -1000;
	private float alpha = 1.0f;
	private int fadeDir = -1;
	
	public bool menu_on1=false;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// setpos1 starts false, so the car moves only on the first Update, and spawn index 7 also
		// sets twodmode; the saved index must be within spown.
		if(!setpos1){
			car1_position.position=spown[PlayerPrefs.GetInt("spownpos")].position;
			car1_position.rotation=spown[PlayerPrefs.GetInt("spownpos")].rotation;
			if(PlayerPrefs.GetInt("spownpos")==7)
				bfcar1.twodmode=true;
			setpos1=true;
		}	
	}
	
	void OnGUI (){
		
		//SPEED COUNTER
		Color myColor = Color.white;
		velocity1 = car1.bodyIs1.velocity.magnitude;
		// Red rises and green falls with speed: at 50, red is 2 and green 0.5, so the button
		// shifts from green toward red.
		myColor.r = velocity1*0.04f;
		myColor.g = 2-velocity1*0.015f*2;
		myColor.b = 0;
		GUI.color=myColor;
		GUI.Button(new Rect(Screen.width*0.6f,Screen.height*0.71f, velocity1+50, 40),Mathf.Round(velocity1) +" km/h");
		GUI.color=Color.cyan;
		// naklons draws a cyan bar from the 30% mark, 40 pixels per unit, growing right when
		// positive and left when negative; at -0.5 it starts 20 pixels left and is 30 wide.
		if(car1.naklons>0)
		GUI.Button(new Rect(Screen.width*0.3f,Screen.height*0.71f, 10+(car1.naklons*40), 40),"");
		if(car1.naklons<0)
		GUI.Button(new Rect(Screen.width*0.3f+(car1.naklons*40),Screen.height*0.71f, 10-(car1.naklons*40), 40),"");
		GUI.color=Color.white;
		
		//FINISH MENU
		if(bfcar1.finishtrig==1){
			//Okno Finish
			GUILayout.BeginArea(new Rect(Screen.width*0.5f-100, Screen.height*0.05f, 200,200));
			GUI.Box(new Rect(0,0,200,200), "");
			GUILayout.Label("FINISH: race time " +bfcar1.timer1.ToString("F")+"sec",GUI.skin.box);
			// Recomputed on every pass while the finish box shows; the score falls with the square
			// of time, e.g. difficulty 2000, multiplier 1, divider 1 and timer 20 give
			// 200000/(400*0.01)=50000.
			bfcar1.scorex1 = Mathf.RoundToInt(bfcar1.difficulty1*100*bfcar1.multiplierx1 /(bfcar1.timer1*bfcar1.timer1*0.01f*bfcar1.dividerx1));
			GUILayout.Label("RIDE difficulty:"+bfcar1.difficulty2);
			GUILayout.Label("SCORE: "+ bfcar1.scorex1,BigFontStyle);
			if(bfcar1.secret1>0)
			GUILayout.Label("SECRET PLACE RIDE!", GREENFontStyle);
			GUILayout.EndArea();
			}
		
		// Later checks overwrite earlier ones, so the label names the highest band passed: 4500
		// gives Complex ride, and at zero or below the label is left as it was.
		if(bfcar1.difficulty1>0 )bfcar1.difficulty2="Easy ride";
		if(bfcar1.difficulty1>2000)bfcar1.difficulty2="Hard ride";
		if(bfcar1.difficulty1>4000)bfcar1.difficulty2="Complex ride";
		if(bfcar1.difficulty1>7000)bfcar1.difficulty2="Ultra ride";
		
		//START POSITION
		if(sw_spown){
			GUILayout.BeginArea(new Rect(Screen.width*0.1f, 0, 200, 400));
			// One button per spawn transform; a click stores that index and loads level 0.
			for(int i = 0;i<spown.Length; i++){
				if (GUILayout.Button(spown[i].name)) {
					PlayerPrefs.SetInt("spownpos",i);
					Application.LoadLevel(0);
					sw_spown = false;
				}
			}
			GUILayout.Button(PlayerPrefs.GetInt("spownpos").ToString());
			GUILayout.EndArea();

		}else if(GUI.Button(new Rect(Screen.width*0.1f,0,200,40),"Set START position")){
			sw_spown=true;
		}
		
		//blackout
		alpha += fadeDir * fadeSpeed * Time.deltaTime;  
    	alpha = Mathf.Clamp01(alpha);   
    	GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
    	GUI.depth = drawDepth;
		if(alpha>0.02f)
    	GUI.DrawTexture(new Rect(0, 0,Screen.width,Screen.height), fadeOutTexture);
    	// Alpha is set back to 1 so the GUI drawn after this is opaque.
    	GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
		
		//menu switch
		GUI.color=Color.green;
         GUI.depth = 1;
		// Each click flips menu_on1, and DrawMenu runs on every pass while it is set.
		if(GUI.Button(new Rect(0,0,100,40),"MENU"))
		menu_on1=!menu_on1;
		if(menu_on1)
		DrawMenu();
		// moviemode comes from the shared buffer; while it is set, a label shows at the bottom
		// left.
		if(bfcar1.moviemode){
			GUI.Box(new Rect(15,Screen.height-105,100,70),"");
			GUI.Label(new Rect(20,Screen.height-80,100,70),"MOVIE MODE");
		}
	}
	//MENU!
	public void DrawMenu (){
		// On a 500 by 500 box, the VSync button flips vSyncCount between 1 and 0 and leaves any
		// other value unchanged.
		GUI.Box(new Rect(0,0,500,500),"");
		//VSYNC!?.....
		if(GUI.Button(new Rect(0,450,100,40),"VSync"+QualitySettings.vSyncCount))
		if(QualitySettings.vSyncCount==1)
		QualitySettings.vSyncCount=0;
        else if(QualitySettings.vSyncCount==0)
        QualitySettings.vSyncCount=1;
		//cubes on/off
		Helper_Meters.active=GUI.Toggle(new Rect(10,75,100,15),Helper_Meters.active,"CUBES!");
		// The toggle's state is copied into half_real as 1 or 0 on every pass.
		bfcar1.half_real_switch=GUI.Toggle(new Rect(10,95,100,15),bfcar1.half_real_switch,"Half-Real mod");
		if(bfcar1.half_real_switch)
		bfcar1.half_real=1;
		else bfcar1.half_real=0;
		
		//Wheels damping suspansion settings
		GUI.Label(new Rect(350,100,700,200),"FORK:");
		// The spring ranges from 5 to 200 and the damper from 0 to 5, and Default resets them to
		// 45 and 0.1.
		bfcar1.fork_spring1 = GUI.HorizontalSlider(new Rect(225,125,100,8),bfcar1.fork_spring1,5,200);
		GUI.Label(new Rect(350,125,100,30),"Spring: "+bfcar1.fork_spring1);
		bfcar1.fork_damping1 = GUI.HorizontalSlider(new Rect(225,155,100,8),bfcar1.fork_damping1,0,5);
		GUI.Label(new Rect(350,155,100,30),"Damper: "+bfcar1.fork_damping1.ToString("F2"));
		if(GUI.Button(new Rect(350,175,100,40),"Default")){
			bfcar1.fork_spring1=45;
			bfcar1.fork_damping1=0.1f;
		}
		
		if (GUI.Button(new Rect(10,505,520,45),"CHECK MTBFreeride v.0.4 on official website July,15: bike-game.example"))
		Application.OpenURL("http://bike-game.example/");

	}
}
