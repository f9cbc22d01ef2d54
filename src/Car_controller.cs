/*
 * Drives a physics bike and its rider in Unity. Update reads one-shot keys (time scale, bunny-hop
 * triggers, steering) and runs the race timers. FixedUpdate runs the physics chain in a fixed
 * order: Balance1 zeroes the per-step torque terms r, rr, f, f1 and k; DragAndLimits resets drag
 * and the wheel hinge; InputBrakes1, Bunny1 and GetInput1 add to those terms; GoTorque1 applies
 * them, so reordering changes which values survive. RotationsAndCam turns the steering angle st
 * and the lean into handlebar yaw and camera motion. Drop1 detects a crash and releases the
 * ragdoll, after which holdcontrol2 stops input and torque while settings and results pass through
 * bfcar1.
 */
using System;
using System.Diagnostics;
using UnityEngine;

[Serializable]
public class Car_controller : MonoBehaviour {
	public Rigidbody bodyIs1;
	public Rigidbody bodyIs2;
	public Rigidbody bodyIs3;
	public Rigidbody bodyIs4;
	public PhysicMaterial bodyIs4Mat;
	public Rigidbody bodyRes1;
	public Rigidbody bodyRes2;
	public Rigidbody bodysolver1;
	public Transform testbox;
	/// <summary>
	/// Hinge taken from grcollider in Start; DragAndLimits unlocks it every step and InputBrakes1
	/// locks it at its current angle under hard braking.
	/// </summary>
	private HingeJoint whold;
	public ConfigurableJoint fork_spring;
	public GameObject grcollider;
	public collision_play cp_grcollider;
	public collision_play cp_grcollider_front;
	public Transform controlx1;
	public Transform controlx2;
	/// <summary>
	/// Peak distance between controlx1 and controlx2: raised at once to any larger measurement,
	/// decayed by 0.005 per physics step; above 1.1 it triggers the crash and it also stiffens the
	/// fork spring.
	/// </summary>
	private float longx1x2;
	public GameObject handlebar1;
	/// <summary>
	/// Latch so the brake crossfade is issued once and not replaced by idle/run until breake falls
	/// below 4.
	/// </summary>
	public int breake_switch1;
	public GameObject RAGDOLL;
	public GameObject RAGDOLL_bip;
	public GameObject RAGDOLL_bip2;
	private Animation RAGDOLLanim;
	public BoxCollider RAGDOLLcollision1;
	public bool RAGDOLLdropped;
	public collision_play Head_collider;
	public ConfigurableJoint detachcam;
	public BoxCollider cam_collider_box;
	public BoxCollider shaker_collider_box;
	public Transform control;
	public CapsuleCollider falltrig;
	public GameObject box1;
	public Camera cam1;
	public Transform camshake;
	public GameObject camobj;
	public GameObject camobjstatic;
	public GameObject hands1;
	public int spownpos;
	public bool loadedspown1;
	/// <summary>
	/// Start countdown; while positive, holdcontrol1 stays true, which blocks forward pedalling (k
	/// = -8) in Balance1.
	/// </summary>
	public float starttimer1;
	public bool holdcontrol1;
	/// <summary>
	/// Set once on crash; from then on input, balance and torque are skipped and the camera no
	/// longer follows st or the bob.
	/// </summary>
	public bool holdcontrol2;
	public GameObject ter;
	public FPS_COUNTER fps2;
	public VarBufferScr bfcar1;
	private float k;
	private float t;
	/// <summary>
	/// Steering angle in degrees, written as the y rotation of bodyIs2 and control.
	/// </summary>
	private float st;
	/// <summary>
	/// Roll torque factor built by Balance1 and clamped to ±3 in GoTorque1; rr is an extra roll
	/// term from A/D.
	/// </summary>
	private float r;
	private float rr;
	private float f;
	private float f1;
	private float oldangz;
	private float angvel;
	/// <summary>
	/// Lean offset added to the measured tilt, pushed by A/D on the ground, limited to ±maxy and
	/// decayed toward 0 every step.
	/// </summary>
	private float ax;
	private float maxy;
	private float bb;
	private float bb1;
	private float bbbalance;
	private float bbx;
	private float bbb;
	private int bbb1;
	private float bbb2;
	private int bbtrig;
	private float naklonw;
	/// <summary>
	/// Forward/back pitch lean built from W/S (f), clamped to -3.5..1.5 and sent to bfcar1.var1.
	/// </summary>
	public float naklons;
	private float naklons1;
	private float naklons1f;
	private int k1;
	/// <summary>
	/// Balance strength 0..100: grows while the rear wheel is grounded, falls in the air, and
	/// scales both the righting torque and the body's angular drag.
	/// </summary>
	private float maxup;
	private int bunnytrig;
	private float balance1;
	private float xx;
	private float xx1;
	private float breake;
	private float breake1;
	private float run;
	private float runk;
	private float vt;
	private float camshakeblur;
	/// <summary>
	/// Set to 1 by any input that wants shake this step; CamShakeBlur resets it to -1, which turns
	/// shake growth into decay.
	/// </summary>
	private int camshakeblurk;
	/// <summary>
	/// 0 while the timer runs; 1 reports the finish every frame and widens the camera field of
	/// view.
	/// </summary>
	public int camtrig;
	public float camtrig1;
	public float tback1;
	private Vector3 camstartpos;
	public float timer1;
	public int startnofile;

	/// <summary>
	/// Starting values; Balance1 overwrites k, r, rr, f and f1 at the start of every physics step.
	/// </summary>
	public Car_controller() {
		this.holdcontrol1 = true;
		this.k = 1.1f;
		this.t = 1.1f;
		this.st = 0.001f;
		this.r = 0.0001f;
		this.rr = 0.0001f;
		this.f = 1.1f;
		this.f1 = 0.1f;
		this.bb = 0.01f;
		this.bbbalance = 3.5f;
		this.k1 = 20;
		this.maxup = 80f;
		this.balance1 = 5f;
		this.camshakeblurk = 1;
	}

	public virtual void Start() {
		// Fork settings come from PlayerPrefs; a missing key reads as 0.
		this.bfcar1.fork_spring1 = PlayerPrefs.GetFloat("fork_spring1");
		this.bfcar1.fork_damping1 = PlayerPrefs.GetFloat("fork_damping1");
		this.bfcar1.half_real = PlayerPrefs.GetInt("half_real");
		if(this.bfcar1.half_real == 1) {
			this.bfcar1.half_real_switch = true;
		}
		PlayerPrefs.SetInt("load", 1);
		PlayerPrefs.SetInt("recording", 1);
		this.bfcar1.out1 = 0;
		// All seven jointed bodies get 220 solver iterations so the joint chain is resolved with
		// more iterations per step.
		this.bodyIs1.solverIterationCount = 220;
		this.bodyIs2.solverIterationCount = 220;
		this.bodyIs3.solverIterationCount = 220;
		this.bodyIs4.solverIterationCount = 220;
		this.bodyRes1.solverIterationCount = 220;
		this.bodyRes2.solverIterationCount = 220;
		this.bodysolver1.solverIterationCount = 220;
		this.whold = (HingeJoint)this.grcollider.GetComponent(typeof(HingeJoint));
		this.RAGDOLLanim = (Animation)this.RAGDOLL.GetComponent(typeof(Animation));
		// Kept so RotationsAndCam can offset the camera from its original local position.
		this.camstartpos.x = this.cam1.transform.localPosition.x;
		this.camstartpos.y = this.cam1.transform.localPosition.y;
		this.camstartpos.z = this.cam1.transform.localPosition.z;
	}

	public virtual void Update() {
		// Slow motion lasts only while the key is held: Space gives 0.4 in movie mode, J gives 0.2
		// otherwise, and every other frame restores 1.
		if(this.bfcar1.moviemode) {
			if(Input.GetKey(KeyCode.Space)) {
				Time.timeScale = 0.4f;
			}
			else {
				Time.timeScale = 1f;
			}
		}
		else {
			if(Input.GetKey(KeyCode.J)) {
				Time.timeScale = 0.2f;
			}
			else {
				Time.timeScale = 1f;
			}
		}
		if(Input.GetKey(KeyCode.H)) {
			this.bfcar1.outpos1 = this.bodyIs1.transform;
			this.bfcar1.out1 = 1;
			this.hands1.SetActive(false);
		}
		if(Input.GetKeyDown(KeyCode.F2)) {
			Application.Quit();
		}
		// Outside the editor Escape kills the process at once, whereas F2 goes through
		// Application.Quit.
		if(Input.GetKeyDown(KeyCode.Escape) && !Application.isEditor) {
			Process.GetCurrentProcess().Kill();
		}
		// Key-down checks live in Update because GetKeyDown is true for one frame only, which a
		// FixedUpdate step could miss.
		if(!this.holdcontrol2) {
			this.BunnyInput1();
			this.BalanceInput1();
		}
		if(this.camtrig == 0) {
			this.timer1 += Time.deltaTime;
		}
		if(this.camtrig == 1) {
			this.bfcar1.SetFinish1(this.timer1);
		}
		if(this.starttimer1 > 0) {
			this.starttimer1 -= Time.deltaTime;
			this.holdcontrol1 = true;
		}
		else {
			// Falling edge of the countdown: the first frame after it ends resets timer1 so race
			// time starts from 0.
			if(this.holdcontrol1) {
				this.timer1 = 0;
			}
			this.holdcontrol1 = false;
		}
	}

	public virtual void FixedUpdate() {
		if(!this.holdcontrol2) {
			this.Balance1();
			this.DragAndLimits();
			this.InputBrakes1();
			this.Bunny1();
			this.GetInput1();
			this.CamShakeBlur();
			this.GoTorque1();
		}
		this.RotationsAndCam();
		this.Drop1();
		this.AnimHand1();
		// Spring stiffness follows fork stretch: longx1x2 0.5 gives 0.54 × 170 = 91.8; at rest
		// 0.04 × 170 = 6.8, so the user's fork_spring1 floor usually sets it.
		float springValue = Mathf.Clamp((this.longx1x2 + 0.04f) * 170, this.bfcar1.fork_spring1, 200f);
		// SoftJointLimit is a struct, so it is copied, edited and assigned back for each change.
		SoftJointLimit limit = this.fork_spring.linearLimit;
		limit.spring = springValue;
		this.fork_spring.linearLimit = limit;
		limit = this.fork_spring.linearLimit;
		limit.damper = this.bfcar1.fork_damping1;
		this.fork_spring.linearLimit = limit;
	}

	public virtual void GetInput1() {
		// With the rear wheel grounded A/D move ax by 1 per step and set a strong rr of ±0.4; in
		// the air they only give ±0.0005.
		if(this.cp_grcollider.gr == 1) {
			if(Input.GetKey(KeyCode.A)) {
				this.ax -= 1;
				this.rr = 0.4f;
			}
			if(Input.GetKey(KeyCode.D)) {
				this.ax += 1;
				this.rr = -0.4f;
			}
		}
		else {
			if(Input.GetKey(KeyCode.A)) {
				this.rr = 0.0005f;
			}
			if(Input.GetKey(KeyCode.D)) {
				this.rr = -0.0005f;
			}
		}
		// W/S act when either wheel touches; S also clears roll torque and adds shake. Fully
		// airborne, W/S only tilt in half_real mode, and shake builds regardless.
		if(this.cp_grcollider.gr == 1 || this.cp_grcollider_front.gr == 1) {
			if(Input.GetKey(KeyCode.W)) {
				this.f = 1.5f;
			}
			if(Input.GetKey(KeyCode.S)) {
				this.r = 0;
				this.rr = 0;
				this.camshakeblur += 0.2f;
				this.camshakeblurk = 1;
				this.f = -1.8f;
			}
		}
		else {
			if(Input.GetKey(KeyCode.W) && this.bfcar1.half_real == 1) {
				this.f1 = 0.005f;
			}
			if(Input.GetKey(KeyCode.S) && this.bfcar1.half_real == 1) {
				this.f1 = -0.005f;
			}
			this.camshakeblur += 0.2f;
			this.camshakeblurk = 1;
		}
		// The increment shrinks as the lean grows: naklons 1 with f 1.5 adds 0.0375 / 2 = 0.01875.
		// Since Balance1 zeroes f first, releasing W/S snaps naklons back to 0.
		this.naklons += this.f * 0.025f / Mathf.Clamp(Mathf.Abs(this.naklons * 2), 1f, 4f);
		if(this.f == 0) {
			this.naklons = 0;
		}
		this.naklons = Mathf.Clamp(this.naklons, -3.5f, 1.5f);
		// Air pitch works the same way and also snaps to 0 when f1 is 0.
		this.naklonw += this.f1;
		if(this.f1 == 0) {
			this.naklonw = 0;
		}
		this.naklonw = Mathf.Clamp(this.naklonw, -3.5f, 1.5f);
		this.bfcar1.var1 = this.naklons;
	}

	public virtual void GoTorque1() {
		int maxTorque = 3;
		if(this.r > maxTorque) {
			this.r = maxTorque;
		}
		if(this.r < -maxTorque) {
			this.r = -maxTorque;
		}
		// During the first steps of a bunny hop (bbb2 above 1) roll torque is suppressed so the
		// hop pulse acts alone.
		if(this.bbb2 > 1) {
			this.r = 0;
			this.rr = 0;
		}
		// Drive torque fades with speed: at 10 m/s it is divided by 1 + 4 = 5. bodyIs4 gets 40
		// times the torque of bodyIs3.
		this.bodyIs3.AddRelativeTorque(0, 10 * this.k / (1 + this.bodyIs1.velocity.magnitude * 0.4f), 0f);
		this.bodyIs4.AddRelativeTorque(0, 400 * this.k / (1 + this.bodyIs1.velocity.magnitude * 0.4f), 0f);
		this.bodyIs1.AddRelativeTorque(0f, 0f, 4500 * this.r);
		this.bodyIs1.AddRelativeTorque(0f, 0f, 4500 * this.rr);
		this.bodyIs1.AddRelativeTorque(4500 * (this.naklons + this.naklonw), 0f, 0f);
	}

	public virtual void Drop1() {
		// Keeps the largest stretch seen, so a single large frame is enough to cross the crash
		// threshold.
		if(this.longx1x2 < Vector3.Magnitude(this.controlx1.position - this.controlx2.position)) {
			this.longx1x2 = Vector3.Magnitude(this.controlx1.position - this.controlx2.position);
		}
		if(this.longx1x2 > 1.1f || this.Head_collider.colla > 15) {
			// One-shot guard: holdcontrol2 is set inside, so the crash sequence never repeats.
			if(!this.holdcontrol2) {
				this.camobj.transform.parent = this.camobjstatic.transform;
				this.camobj.rigidbody.angularDrag = 5f;
				Destroy(this.detachcam);
				this.shaker_collider_box.enabled = false;
				this.cam_collider_box.enabled = true;
				this.bfcar1.SetCrashpos1();
				this.holdcontrol2 = true;
				this.hands1.SetActive(false);
				this.falltrig.enabled = true;
				// Four box1 copies are placed around the body: x+1, x-1, x-1 with y+1, and x-1
				// with y+2.
				Vector3 boxPos = this.bodyIs1.transform.position;
				boxPos.x = boxPos.x + 1;
				Instantiate(this.box1, boxPos, Quaternion.identity);
				boxPos.x = boxPos.x - 2;
				Instantiate(this.box1, boxPos, Quaternion.identity);
				boxPos.y = boxPos.y + 1;
				Instantiate(this.box1, boxPos, Quaternion.identity);
				boxPos.y = boxPos.y + 1;
				Instantiate(this.box1, boxPos, Quaternion.identity);
				// A stretch crash (always above 1.1) also gives the wheel hinge a breakForce of 1
				// so it tears off; a head-only crash leaves the wheel attached.
				if(this.longx1x2 > 1) {
					HingeJoint wheelHinge = (HingeJoint)this.bodyIs3.GetComponent(typeof(HingeJoint));
					wheelHinge.breakForce = 1f;
				}
			}
		}
		if(this.longx1x2 > 0) {
			this.longx1x2 -= 0.005f;
		}
		// Released once bfcar1 reports crashed1: the rig is unparented, animation handed to
		// physics, and every capsule collider under RAGDOLL_bip, including inactive ones, enabled.
		if(this.bfcar1.crashed1) {
			if(!this.RAGDOLLdropped) {
				this.RAGDOLL.transform.parent = null;
				this.RAGDOLLanim.Stop();
				this.RAGDOLLanim.playAutomatically = false;
				this.RAGDOLLanim.animatePhysics = true;
				this.RAGDOLLcollision1.enabled = true;
				this.RAGDOLLdropped = true;
				Component[] colliders = this.RAGDOLL_bip.GetComponentsInChildren(typeof(CapsuleCollider), true);
				for(int i = 0; i < colliders.Length; i++) {
					((CapsuleCollider)colliders[i].GetComponent(typeof(CapsuleCollider))).enabled = true;
				}
				Vector3 boxPos = this.RAGDOLL.transform.position;
				boxPos.x = boxPos.x + 1;
				Instantiate(this.box1, boxPos, Quaternion.identity);
				boxPos.x = boxPos.x - 2;
				Instantiate(this.box1, boxPos, Quaternion.identity);
				boxPos.y = boxPos.y + 1;
				Instantiate(this.box1, boxPos, Quaternion.identity);
				boxPos.y = boxPos.y + 1;
				Instantiate(this.box1, boxPos, Quaternion.identity);
			}
		}
	}

	public virtual void BunnyInput1() {
		// Each key sets a hop strength bbx (Keypad2 40, Q 25, E 80, R 150); all need the rear
		// wheel grounded and no hop already running.
		if(Input.GetKeyDown(KeyCode.Keypad2) && this.cp_grcollider.gr == 1) {
			if(this.bunnytrig == 0) {
				this.bbx = 40;
				this.bbb = this.bbx;
				this.maxup = 10;
				this.bunnytrig = 1;
				this.bb = 200;
				this.bb1 = this.bb;
				this.bbbalance = 3.5f;
				this.bbb2 = 80;
			}
		}
		if(Input.GetKeyDown(KeyCode.Q) && this.cp_grcollider.gr == 1) {
			if(this.bunnytrig == 0) {
				this.bbx = 25;
				this.bbb = this.bbx;
				this.maxup = 10;
				this.bunnytrig = 1;
				this.bb = 200;
				this.bb1 = this.bb;
				this.bbbalance = 3.5f;
				this.bbb2 = 80;
			}
		}
		if(Input.GetKeyDown(KeyCode.E) && this.cp_grcollider.gr == 1) {
			if(this.bunnytrig == 0) {
				this.bbx = 80;
				this.bbb = this.bbx;
				this.maxup = 10;
				this.bunnytrig = 1;
				this.bb = 200;
				this.bb1 = this.bb;
				this.bbbalance = 3.7f;
				this.bbb2 = 80;
			}
		}
		if(Input.GetKeyDown(KeyCode.R) && this.cp_grcollider.gr == 1) {
			if(this.bunnytrig == 0) {
				this.bbx = 150;
				this.bbb = this.bbx;
				this.maxup = 10;
				this.bunnytrig = 1;
				this.bb = 200;
				this.bb1 = this.bb;
				this.bbbalance = 4;
				this.bbb2 = 80;
			}
		}
	}

	public virtual void BalanceInput1() {
		float steerRate = 0;
		this.t = 0;
		// t is the steering target: -1 left, 1 right. With no key, st is pulled back toward 0 each
		// frame by 0.5 plus 0.002 × speed.
		if(Input.GetKey(KeyCode.Keypad4) || Input.GetKey("left") || Input.GetKey(KeyCode.LeftArrow)) {
			this.t = -1;
		}
		else {
			if(Input.GetKey(KeyCode.Keypad6) || Input.GetKey("right") || Input.GetKey(KeyCode.RightArrow)) {
				this.t = 1;
			}
			else {
				if(this.st >= 0.5f) {
					this.st -= 0.5f + this.bodyIs1.velocity.magnitude * 0.002f;
				}
				else if(this.st < -0.5f) {
					this.st += 0.5f + this.bodyIs1.velocity.magnitude * 0.002f;
				}
			}
		}
		// Steering limit narrows with speed: 55° at rest, 37° at 10 m/s, and 15° from about 22 m/s
		// up.
		float maxSteer = Mathf.Abs(55 - Mathf.Clamp(this.bodyIs1.velocity.magnitude * 1.8f, 0f, 40f));
		if(this.st < maxSteer) {
			if(this.st > -maxSteer) {
				// steerRate is the fraction of the remaining gap closed per frame: at 10 m/s the
				// divisor clamps to 1 (rate 0.065); at 30 m/s it is 2.55 (rate about 0.022).
				if(this.bodyIs1.velocity.magnitude < 28) {
					steerRate = 0.065f / Mathf.Clamp(this.bodyIs1.velocity.magnitude * (0.04f + Mathf.Clamp(this.bodyIs1.velocity.magnitude, 0f, 75f) * 0.0008f), 1f, 10f);
				}
				if(this.bodyIs1.velocity.magnitude > 28) {
					steerRate = 0.055f / Mathf.Clamp(this.bodyIs1.velocity.magnitude * (0.04f + Mathf.Clamp(this.bodyIs1.velocity.magnitude, 0f, 75f) * 0.0015f), 1f, 10f);
				}
				if(this.bodyIs1.velocity.magnitude > 45) {
					steerRate = 0.05f / Mathf.Clamp(this.bodyIs1.velocity.magnitude * 0.18f, 1f, 20f);
				}
				if(this.t == 1) {
					this.st += steerRate * (maxSteer - this.st);
				}
				if(this.t == -1) {
					this.st += steerRate * (-maxSteer - this.st);
				}
			}
		}
		// An overshoot is placed 0.1 inside the limit rather than on it.
		if(this.st > maxSteer) {
			this.st = maxSteer - 0.1f;
		}
		if(this.st < -maxSteer) {
			this.st = -maxSteer + 0.1f;
		}
	}

	public virtual void AnimHand1() {
		// Idle below 10 m/s and run above, unless the brake pose is latched.
		if(this.bodyIs1.velocity.magnitude < 10) {
			if(this.breake_switch1 == 0) {
				this.handlebar1.animation.CrossFade("idle", 0.2f);
			}
		}
		if(this.bodyIs1.velocity.magnitude > 10) {
			if(this.breake_switch1 == 0) {
				this.handlebar1.animation.CrossFade("run", 0.2f);
			}
		}
		if(this.breake > 5) {
			if(this.breake_switch1 == 0) {
				this.handlebar1.animation.CrossFade("brake", 0.2f);
				this.breake_switch1 = 1;
			}
		}
		if(this.breake < 4) {
			this.breake_switch1 = 0;
		}
	}

	public virtual void Balance1() {
		this.xx += 1;
		if(this.xx > 100) {
			this.xx = 100;
		}
		// Inputs are zeroed here so only keys held during this step add torque.
		this.rr = 0;
		this.r = 0;
		this.f = 0;
		this.f1 = 0;
		this.k = 0;
		if(Input.GetKey(KeyCode.Keypad5) || Input.GetKey("down") || Input.GetKey(KeyCode.DownArrow)) {
			this.k = 8;
		}
		if(Input.GetKey(KeyCode.Keypad8) || Input.GetKey("up") || Input.GetKey(KeyCode.UpArrow)) {
			if(!this.holdcontrol1) {
				this.k = -8;
			}
		}
		// The lean limit grows with speed: 5 at rest, 16 at 20 m/s, 45 at most.
		this.maxy = Mathf.Clamp(this.bodyIs1.velocity.magnitude * 0.8f, 5f, 45f);
		if(this.ax > this.maxy) {
			this.ax = this.maxy;
		}
		if(this.ax < -this.maxy) {
			this.ax = -this.maxy;
		}
		if(this.ax > 0) {
			this.ax -= 0.5f + this.bodyIs1.velocity.magnitude * 0.002f;
		}
		if(this.ax < 0) {
			this.ax += 0.5f + this.bodyIs1.velocity.magnitude * 0.002f;
		}
		if(this.cp_grcollider.gr == 1) {
			this.bodyIs1.angularDrag = this.maxup * 0.5f;
		}
		else {
			this.bodyIs1.angularDrag = 0f;
		}
		if(this.holdcontrol2) {
			this.maxup = 0;
		}
		Vector3 groundNormal;
		float tiltAngle;
		if(this.cp_grcollider.gr == 1) {
			groundNormal = this.cp_grcollider.vcollground;
			// Unwraps the 0/360 seam: old 359 and new 1 give 358, which is over 300, so angvel
			// becomes -2.
			if(this.oldangz - this.bodyIs1.rigidbody.transform.localEulerAngles.z < -300) {
				this.angvel = this.oldangz - this.bodyIs1.rigidbody.transform.localEulerAngles.z + 360;
			}
			else {
				if(this.oldangz - this.bodyIs1.rigidbody.transform.localEulerAngles.z > 300) {
					this.angvel = this.oldangz - this.bodyIs1.rigidbody.transform.localEulerAngles.z - 360;
				}
				else {
					this.angvel = this.oldangz - this.bodyIs1.rigidbody.transform.localEulerAngles.z;
				}
			}
			this.oldangz = this.bodyIs1.rigidbody.transform.localEulerAngles.z;
			this.testbox.position = this.bodyIs1.rigidbody.transform.position;
			// testbox faces the bike's forward with the ground normal as up; its z angle is the
			// roll reference for a bike upright on a slope.
			this.testbox.rotation = Quaternion.LookRotation(this.bodyIs1.rigidbody.transform.TransformDirection(Vector3.forward), groundNormal);
			// The bike's roll relative to a frame aligned with the ground normal, plus the lean
			// offset ax, in radians.
			tiltAngle = Mathf.Deg2Rad * (this.bodyIs1.rigidbody.transform.localEulerAngles.z - this.testbox.localEulerAngles.z + this.ax);
			// Righting torque: at maxup 100, k1 15 and 10° of tilt, sin 0.174 × 5 × 0.1 × 15 ≈
			// 1.30. The angvel term then damps the roll rate.
			this.r -= Mathf.Sin(tiltAngle) * 5 * this.maxup * 0.001f * this.k1;
			this.r += this.angvel * 15 * 0.1f * this.maxup * 0.01f;
			// Above 20 m/s steering adds a counter-lean proportional to st and speed.
			if(this.bodyIs1.velocity.magnitude > 20) {
				this.r -= this.st * this.bodyIs1.velocity.magnitude * 0.02f;
			}
			// Recovery is geometric while grounded: 10 becomes 10.55. In the air it drops by 0.2
			// per step.
			this.maxup += 0.05f * this.maxup + 0.05f;
		}
		else {
			this.maxup -= 0.2f;
		}
		if(this.maxup <= 0) {
			this.maxup = 0;
		}
		if(this.maxup > 100) {
			this.maxup = 100;
		}
	}

	public virtual void InputBrakes1() {
		if(Input.GetKey(KeyCode.C)) {
			this.RAGDOLLanim.Play();
			this.RAGDOLLanim.playAutomatically = true;
			this.RAGDOLLanim.animatePhysics = false;
			// C ramps breake1 by 0.08 per step into bodyIs3 angular drag. Because the Space branch
			// runs after it, k1 stays 40 only while Space is also held.
			if(this.breake1 < 100) {
				this.breake1 += 0.08f;
			}
			this.bodyIs3.angularDrag = 90 * this.breake1 * 0.8f;
			this.maxup = 100;
			this.k1 = 40;
		}
		else {
			this.breake1 = 0;
			this.k1 = 15;
		}
		if(Input.GetKey(KeyCode.Space)) {
			this.camshakeblur += 0.15f;
			this.camshakeblurk = 1;
			if(this.breake < 100) {
				// Braking ramps 0.25 per step, plus 2 below 15 m/s, capped at 100.
				this.breake += 0.25f;
			}
			if(this.breake < 100) {
				if(this.bodyIs1.velocity.magnitude < 15) {
					this.breake += 2;
				}
			}
			if(this.breake > 100) {
				this.breake = 100;
			}
			this.bodyIs4.angularDrag = 90 * this.breake * 0.01f;
			if(this.bodyIs1.velocity.magnitude > 18) {
				// Above 18 m/s grip drops with brake pressure: breake 5 gives 75, and from 10 up
				// the floor is 4. Slower, friction is fixed at 20.
				this.bodyIs4Mat.staticFriction = Mathf.Clamp(100 - this.breake * this.breake, 4f, 100f);
			}
			else {
				this.bodyIs4Mat.staticFriction = 20f;
			}
			// Past 80 the hinge is locked with min and max both at its current angle;
			// DragAndLimits frees it on the next step.
			if(this.breake > 80) {
				JointLimits limits = this.whold.limits;
				limits.max = this.whold.angle;
				this.whold.limits = limits;
				limits = this.whold.limits;
				limits.min = this.whold.angle;
				this.whold.limits = limits;
				this.whold.useLimits = true;
			}
			this.maxup = 100;
			this.k1 = 40;
			if(this.cp_grcollider.gr == 1) {
				this.bodyIs1.drag = 0.5f;
			}
		}
		else {
			this.k1 = 15;
			this.breake = 0;
		}
		// Light brake: breake is fixed at 2.5 with friction 40; Balance1 also reads this key as
		// backward pedal.
		if(Input.GetKey(KeyCode.Keypad5)) {
			this.breake = 2.5f;
			this.camshakeblur += 0.15f;
			this.camshakeblurk = 1;
			this.bodyIs4.angularDrag = 90 * this.breake * 0.01f;
			this.bodyIs4Mat.staticFriction = 40f;
			if(this.cp_grcollider.gr == 1) {
				this.bodyIs1.drag = 0.5f;
			}
		}
	}

	public virtual void Bunny1() {
		// bb counts down from 200 by 10 per step, so a hop lasts 20 steps. With Q, 200 / (3.5 -
		// 0.175) ≈ 60.2, so 13 steps of back-pitch torque are followed by 6 steps of forward
		// torque.
		if(this.bb > 0 && this.bunnytrig == 1) {
			this.bb -= 10;
			// At the end, bbx 0 zeroes the torque and maxup is set to 50 for the landing.
			if(this.bb <= 0) {
				this.bb = -1;
				this.maxup = 50;
				this.bbx = 0;
			}
			if(this.bb > this.bb1 / (this.bbbalance - this.bbx * 0.007f)) {
				this.bodyIs1.AddRelativeTorque(-20000 * this.bbx * 0.01f, 0f, 0f);
			}
			else {
				this.bodyIs1.AddRelativeTorque(20000 * this.bbx * 0.01f, 0f, 0f);
			}
		}
		else {
			this.bunnytrig = 0;
		}
		// bbb2 starts at 80 on a hop and counts down per step, timing roll suppression and the
		// camera lift.
		if(this.bbb2 > 0) {
			this.bbb2 -= 1;
		}
		this.bfcar1.bunny = this.bbx;
	}

	public virtual void RotationsAndCam() {
		Vector3 angles = this.bodyIs2.transform.localEulerAngles;
		angles.y = this.st;
		this.bodyIs2.transform.localEulerAngles = angles;
		angles = this.control.localEulerAngles;
		angles.y = this.st;
		this.control.localEulerAngles = angles;
		if(!this.holdcontrol2) {
			Vector3 camPos = this.cam1.transform.localPosition;
			camPos.x = this.st * 0.01f;
			this.cam1.transform.localPosition = camPos;
			// bbb1 rises to 38 while bbb2 is above 40, then falls, lifting the camera by up to 38
			// × 0.015 = 0.57.
			if(this.bbb2 > 40 && this.bbb2 > 0 && this.bbb1 < 38) {
				this.bbb1++;
			}
			if(this.bbb2 < 40 && this.bbb2 > 0) {
				this.bbb1--;
			}
			// naklons1 follows naklons by 0.04 per step; naklons1f (1..4) grows while it is
			// positive and scales the forward camera offset.
			if(this.naklons > this.naklons1) {
				this.naklons1 += 0.04f;
			}
			if(this.naklons < this.naklons1) {
				this.naklons1 -= 0.04f;
			}
			if(this.naklons1 > 0) {
				this.naklons1f += 0.1f;
			}
			else {
				this.naklons1f -= 0.1f;
			}
			this.naklons1f = Mathf.Clamp(this.naklons1f, 1f, 4f);
			camPos = this.cam1.transform.localPosition;
			camPos.z = this.bbb1 * 0.015f + this.camstartpos.z + this.naklons1 * this.naklons1f * 0.1f;
			this.cam1.transform.localPosition = camPos;
			camPos = this.cam1.transform.localPosition;
			camPos.y = this.bbb1 * 0.015f + this.camstartpos.y;
			this.cam1.transform.localPosition = camPos;
			// Pedalling forward (k < 0) ramps runk to 1 and advances phase run; sin(run) sideways
			// and sin(2·run) vertical trace a figure-eight bob.
			if(this.k < 0) {
				if(this.runk < 1) {
					this.runk += 0.01f * this.bodyIs1.velocity.magnitude + 0.05f;
				}
				if(this.runk > 1) {
					this.runk = 1;
				}
				this.run += 0.05f * this.runk * Mathf.Clamp(this.bodyIs1.velocity.magnitude * 0.02f, 0f, 1f) + 0.01f;
			}
			else {
				if(this.runk > 0) {
					this.runk -= 0.05f;
				}
			}
			// Once runk falls below 0, the phase is reset so the next bob starts from 0.
			if(this.runk < 0) {
				this.runk = 0;
				this.run = 0;
			}
			camPos = this.cam1.transform.localPosition;
			camPos.x = this.cam1.transform.localPosition.x + Mathf.Sin(this.run) * 0.025f * this.runk;
			this.cam1.transform.localPosition = camPos;
			camPos = this.cam1.transform.localPosition;
			camPos.y = this.cam1.transform.localPosition.y + Mathf.Sin(2 * this.run) * 0.05f * this.runk;
			this.cam1.transform.localPosition = camPos;
			if(this.camtrig == 1) {
				this.camtrig1 += 0.025f;
			}
			else {
				this.camtrig1 -= 0.025f;
			}
			this.camtrig1 = Mathf.Clamp(this.camtrig1, 0f, 10f);
			// FOV is 55 plus 0.55 × speed (capped at 50) plus camtrig1: 40 m/s gives 77.
			this.cam1.fieldOfView = 55 + Mathf.Clamp(this.bodyIs1.velocity.magnitude * 0.55f, 0f, 50f) + this.camtrig1;
			Vector3 shake = this.camshake.localEulerAngles;
			// Pitch is 35° down at rest and level at about 43.75 m/s; shake vt adds to it and the
			// finish ramp subtracts twice camtrig1.
			shake.x = 35 - Mathf.Clamp(this.bodyIs1.velocity.magnitude * 0.8f, 0f, 35f) + this.vt - this.camtrig1 * 2;
			this.camshake.localEulerAngles = shake;
			shake = this.camshake.localEulerAngles;
			shake.y = this.tback1;
			this.camshake.localEulerAngles = shake;
			shake = this.camshake.localEulerAngles;
			shake.z = 0;
			this.camshake.localEulerAngles = shake;
			shake = this.camshake.localEulerAngles;
			shake.y = this.camshake.localEulerAngles.y + this.st * 0.5f;
			this.camshake.localEulerAngles = shake;
			shake = this.camshake.localEulerAngles;
			shake.z = this.camshake.localEulerAngles.z + Mathf.Sin(this.run) * 4 * this.runk;
			this.camshake.localEulerAngles = shake;
			shake = this.camshake.localEulerAngles;
			shake.x = this.camshake.localEulerAngles.x - Mathf.Sin(this.run) * 4 * this.runk;
			this.camshake.localEulerAngles = shake;
		}
	}

	public virtual void DragAndLimits() {
		// Defaults restored each step before InputBrakes1 reapplies any braking; airborne wheels
		// spin almost freely.
		this.bodyIs1.drag = 0f;
		this.bodyIs3.angularDrag = 1f;
		this.bodyIs4.angularDrag = 1.25f;
		if(this.cp_grcollider.gr == 0) {
			this.bodyIs3.angularDrag = 0.1f;
			this.bodyIs4.angularDrag = 0.1f;
		}
		this.bodyIs4Mat.staticFriction = 100f;
		JointLimits limits = this.whold.limits;
		limits.max = 0;
		this.whold.limits = limits;
		limits = this.whold.limits;
		limits.min = 0;
		this.whold.limits = limits;
		this.whold.useLimits = false;
	}

	public virtual void CamShakeBlur() {
		// Growth of vt softens as vt rises and carries a constant 0.025 decay; with camshakeblurk
		// at -1 the whole term is negative.
		this.vt += this.camshakeblur * 0.04f * this.camshakeblurk / (1 + this.vt * this.vt * 0.01f) - 0.025f;
		this.vt = Mathf.Clamp(this.vt, 0f, 10f);
		this.camshakeblur -= 0.1f;
		// With no request this step and vt under 0.5, the leftover shake is dropped.
		if(this.camshakeblurk == -1 && this.vt < 0.5f) {
			this.camshakeblur = 0;
		}
		this.camshakeblur = Mathf.Clamp(this.camshakeblur, 0f, 20f);
		this.camshakeblurk = -1;
	}
}
