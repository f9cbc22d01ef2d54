// One short test a job of shared/jobs.md, through the start's scene, then the rules the jobs rest on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets an empty PlayerPrefs folder and
	/// a freshly started scene. Engine and PlayerPrefs are static and shared, which is why the
	/// assembly turns off parallel test runs.
	/// </summary>
	public JobTests() {
		PlayerPrefs.folder = Directory.CreateTempSubdirectory().FullName;
		Engine.Start(Scene.Build);
	}

	static T Get<T>(string name) where T : Component { return Engine.Find(name).GetComponent<T>(); }
	static Car_controller Car { get { return Get<Car_controller>("bike"); } }
	static VarBufferScr Buffer { get { return Get<VarBufferScr>("VarBuffer"); } }
	static Transform At(string name) { return Engine.Find(name).transform; }
	/// <summary>
	/// Matches by prefix, so a label such as "SCORE: 123" can be found from its start. It gives
	/// null when nothing matches; Click then throws NullReferenceException.
	/// </summary>
	static Drawn Control(string text) { return Engine.Controls().FirstOrDefault(d => d.text.StartsWith(text)); }

	/// <summary>
	/// Clicks one pixel inside the control's top-left corner, then runs two frames before the
	/// caller checks the outcome.
	/// </summary>
	static void Click(string text) {
		Drawn d = Control(text);
		Engine.Click(d.rect.x + 1, d.rect.y + 1);
		Engine.Frames(2);
	}

	/// <summary>The countdown is over and the back wheel is on the ground.</summary>
	static void Ride() {
		Engine.Frames(1);
		Car.starttimer1 = 0;
		Engine.Touch("grcollider", "ground");
	}

	/// <summary>
	/// Only the z part is set, and x and y become zero. The vector goes to Engine.Set as
	/// comma-separated text.
	/// </summary>
	static void Speed(float z) { Engine.Set("bike.Rigidbody.velocity", "0,0," + z); }

	[Fact]
	public void StartReadsSettingsPlacesRiderAndFadesIn() {
		// These settings are saved after the constructor has already started the scene, so the
		// scene is started again to make it read them.
		PlayerPrefs.SetInt("spownpos", 7);
		PlayerPrefs.SetFloat("fork_spring1", 60);
		PlayerPrefs.SetInt("half_real", 1);
		Engine.Start(Scene.Build);
		Engine.Frames(1);
		Assert.True(Engine.Find("Camera_back").active);
		Assert.Equal(60, Buffer.fork_spring1);
		Assert.True(Buffer.half_real_switch);
		// The spownpos value of 7 is expected to place the bike at the "2D" object and turn on
		// two-D mode. Compare ChosenStartPositionIsSavedAndUsed, where position 2 is "Rocks".
		Assert.Equal(At("2D").position, At("bike").position);
		Assert.True(Buffer.twodmode);
		// With 241 frames run, the fade Texture is still expected; 60 frames later it should be
		// gone.
		Engine.Frames(240);
		Assert.Contains(Engine.Controls(), d => d.kind == "Texture");
		Engine.Frames(60);
		Assert.DoesNotContain(Engine.Controls(), d => d.kind == "Texture");
	}

	[Fact]
	public void RidePedalsSteersLeansAndBalances() {
		// This runs before Ride, while the countdown is running and the wheel has no ground
		// contact, so holding UpArrow must not spin the front wheel.
		Engine.Keys("UpArrow");
		Engine.Frames(10);
		Assert.Equal(Vector3.zero, Get<Rigidbody>("front_wheel").angularVelocity);
		Ride();
		// A 10 degree roll about z gives the balance code something to correct. The bike's angular
		// velocity about z is then expected to be negative.
		At("bike").localEulerAngles = new Vector3(0, 0, 10);
		Engine.Keys("UpArrow", "RightArrow", "W");
		Engine.Frames(20);
		Assert.True(Get<Rigidbody>("front_wheel").angularVelocity.y < 0);
		Assert.True(Get<Rigidbody>("bike").angularVelocity.z < 0);
		float steer = At("fork").localEulerAngles.y;
		Assert.InRange(steer, 1, 55);
		// The handlebar "control" must turn with the fork, to 3 decimal places.
		Assert.Equal(steer, At("control").localEulerAngles.y, 3);
		Assert.True(Car.naklons > 0);
		Assert.Contains(Engine.Controls(), d => d.kind == "Button" && d.text == "" && d.rect.width > 10);
	}

	[Fact]
	public void BunnyHopTurnsTheFrameAndLiftsTheCamera() {
		Ride();
		float camY = At("Camera_back").localPosition.y;
		Engine.Keys("Q");
		Engine.Frames(10);
		Assert.Equal(25, Buffer.bunny);
		Assert.NotEqual(0, Get<Rigidbody>("bike").angularVelocity.x);
		Assert.True(At("Camera_back").localPosition.y > camY);
	}

	[Fact]
	public void BrakesLockGripAndAnimate() {
		Ride();
		Engine.Keys("Space");
		Engine.Frames(45);
		Assert.True(Get<HingeJoint>("grcollider").useLimits);
		Assert.Equal(0.5f, Get<Rigidbody>("bike").drag);
		Assert.Equal(20, Car.bodyIs4Mat.staticFriction);
		Assert.Equal("brake", Get<Animation>("handlebar").playing);
		// Each Keys call replaces the keys that are held, so pressing C here stops holding Space.
		Engine.Keys("C");
		Engine.Frames(3);
		Assert.True(Get<Animation>("RAGDOLL").isPlaying);
		Assert.True(Get<Rigidbody>("rear_wheel").angularDrag > 1);
		Engine.Keys("Keypad5");
		Engine.Frames(3);
		Assert.Equal(40, Car.bodyIs4Mat.staticFriction);
		// With no key names, no key is held. The brake is released, and the handlebar is expected
		// to go back to "idle".
		Engine.Keys();
		Engine.Frames(3);
		Assert.Equal("idle", Get<Animation>("handlebar").playing);
	}

	[Fact]
	public void SlowMotionAndMovieMode() {
		Engine.Keys("J");
		Engine.Frames(1);
		Assert.Equal(0.2f, Time.timeScale);
		// Movie mode changes what Space does: it sets the time scale to 0.4 rather than braking.
		Buffer.moviemode = true;
		Engine.Keys("Space");
		Engine.Frames(1);
		Assert.Equal(0.4f, Time.timeScale);
		Assert.NotNull(Control("MOVIE MODE"));
	}

	[Fact]
	public void StretchedFrameCrashesAndDropsTheRagdoll() {
		Engine.Frames(2);
		// Moving controlx2 3 units along z stretches the frame. Within three frames this is
		// expected to cause a full crash: camera unhooked, hands hidden, 8 boxes spawned, rear
		// hinge made breakable, ragdoll freed.
		Engine.Set("controlx2.Transform.localPosition", "0,0,3");
		Engine.Frames(3);
		Assert.Same(At("camobjstatic"), At("camobj").parent);
		Assert.Null(Get<ConfigurableJoint>("camobj"));
		Assert.True(Car.holdcontrol2);
		Assert.False(Engine.Find("hands").activeInHierarchy);
		Assert.Equal(8, Engine.objects.Count(g => g.name == "box(Clone)"));
		Assert.Equal(1, Get<HingeJoint>("rear_wheel").breakForce);
		Assert.Null(At("RAGDOLL").parent);
		Assert.All(Engine.Find("RAGDOLL_bip").GetComponentsInChildren(typeof(CapsuleCollider), true), c => Assert.True(((Collider)c).enabled));
		// No frame runs between Touch and the assertion. The sound still counts as playing because
		// the stub's PlayOneShot plays until Engine.time passes the clip's length.
		Engine.Touch("falltrig", "ground");
		Assert.True(Get<AudioSource>("falltrig").isPlaying);
	}

	[Fact]
	public void GetOffAndWalk() {
		// H is held for one frame and then released, so getting off happens on a single press.
		Engine.Keys("H");
		Engine.Frames(1);
		Engine.Keys();
		Engine.Frames(1);
		Vector3 start = At("walker").position;
		// The walker is expected to appear 8 units along x and 8 units along y from the bike.
		Assert.Equal(At("bike").position + new Vector3(8, 8, 0), start);
		Assert.False(Engine.Find("hands").activeInHierarchy);
		Engine.Keys("W");
		Engine.Frames(30);
		Assert.True(At("walker").position.z > start.z + 2);
		Engine.Keys("Space");
		Engine.Frames(10);
		Assert.True(At("walker").position.y > start.y);
		Engine.Keys();
		Engine.Frames(120);
		Assert.Equal(start.y, At("walker").position.y);
	}

	[Fact]
	public void FinishShowsTimeDifficultyScoreAndSecret() {
		Engine.Frames(1);
		Car.starttimer1 = 0;
		// With the countdown zeroed, these 61 frames are expected to read as a race time of 1.00
		// sec. FpsCounterShowsFpsAndSetsDetailDistance expects 60 frames a second.
		Engine.Frames(61);
		float fov = Get<Camera>("Camera_back").fieldOfView;
		Engine.Touch("Cube_board", "path_main_start");
		Engine.Touch("Cube_board", "path_secret");
		// Main start plus the secret path is expected to give the "Complex ride" label and the
		// "SECRET PLACE RIDE!" line.
		Engine.Touch("Cube_board", "finish");
		Engine.Frames(10);
		Assert.NotNull(Control("FINISH: race time 1.00sec"));
		Assert.NotNull(Control("RIDE difficulty:Complex ride"));
		Assert.NotNull(Control("SCORE: " + Buffer.scorex1));
		Assert.NotNull(Control("SECRET PLACE RIDE!"));
		Assert.True(Get<Camera>("Camera_back").fieldOfView > fov);
	}

	[Fact]
	public void PathTriggersAddToTheScore() {
		Engine.Frames(1);
		Engine.Touch("Cube_board", "path_main_start");
		Engine.Touch("Cube_board", "path_hard");
		// Here the total is 3500. That is 1000 more than path_hard alone gives in
		// PathTriggersCountOnceDividerEarlyMultiplierAfterMainStart. The multiplier counts both
		// triggers because main start came first.
		Assert.Equal(3500, Buffer.difficulty1);
		Assert.Equal(1, Buffer.main_start_lockerx1);
		Assert.Equal(1, Buffer.dividerx1);
		Assert.Equal(2, Buffer.multiplierx1);
	}

	[Fact]
	public void SpeedometerShowsTheSpeed() {
		Engine.Frames(1);
		Speed(20);
		Engine.Frames(1);
		// Only the width of the speedometer's label is checked: 70 at this speed.
		Assert.Equal(70, Control("20 km/h").rect.width);
	}

	[Fact]
	public void ChosenStartPositionIsSavedAndUsed() {
		Engine.Frames(1);
		Click("Set START position");
		Click("Rocks");
		Assert.Equal(2, PlayerPrefs.GetInt("spownpos"));
		Assert.Equal(At("Rocks").position, At("bike").position);
	}

	[Fact]
	public void MenuDefaultForkIsAppliedAndSaved() {
		Engine.Frames(1);
		Click("MENU");
		Click("Default");
		Engine.Frames(3);
		SoftJointLimit fork = Get<ConfigurableJoint>("fork").linearLimit;
		Assert.Equal(0.1f, fork.damper);
		Assert.InRange(fork.spring, 45, 200);
		Assert.Equal(45, PlayerPrefs.GetFloat("fork_spring1"));
		Assert.Equal(0.1f, PlayerPrefs.GetFloat("fork_damping1"));
	}

	[Fact]
	public void MenuSwitchesVSyncCubesHalfRealSpringAndWebsite() {
		Engine.Frames(1);
		Click("MENU");
		// Console output is captured because the website button's only visible effect here is a
		// printed "open ..." line.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Click("VSync1");
		Click("CUBES!");
		Click("Half-Real mod");
		// This clicks by screen position because the control it hits is not found by a label.
		// Afterwards, fork_spring1 is expected to be 102.5.
		Engine.Click(275, 126);
		Engine.Frames(2);
		Click("CHECK");
		Console.SetOut(console);
		Assert.Equal(0, QualitySettings.vSyncCount);
		Assert.False(Engine.Find("Helper_Meters").active);
		Assert.Equal(1, PlayerPrefs.GetInt("half_real"));
		Assert.Equal(102.5f, Buffer.fork_spring1);
		Assert.Contains("open http://bike-game.example/", output.ToString());
		// A second MENU click is expected to close the menu, so its "Default" button is no longer
		// drawn.
		Click("MENU");
		Assert.Null(Control("Default"));
	}

	[Fact]
	public void MusicFadesInAndSwitchesOff() {
		// The music setting is saved before a restart so the new scene starts with music on. After
		// 10 frames of fade-in, the volume should be 0.025.
		PlayerPrefs.SetInt("EnabledMusic", 1);
		Engine.Start(Scene.Build);
		Engine.Frames(10);
		Assert.Equal(0.025f, Get<AudioSource>("music").volume, 4);
		Click("music on");
		Assert.Equal(0, Get<AudioSource>("music").volume);
		Assert.Equal(0, PlayerPrefs.GetInt("EnabledMusic"));
		Assert.NotNull(Control("music off"));
	}

	[Fact]
	public void FpsCounterShowsFpsAndSetsDetailDistance() {
		// Starting from 100 makes any lowering of the detail distance visible. At a steady 60 fps
		// the counter is expected to lower it.
		Get<Terrain>("terrain").detailObjectDistance = 100;
		Engine.Frames(40);
		Assert.Equal("FPS:60.00", Get<GUIText>("FPS").text);
		Assert.True(Get<Terrain>("terrain").detailObjectDistance < 100);
	}

	[Fact]
	public void RiderCameraFollowsSpeedAndBraking() {
		Ride();
		Speed(40);
		Engine.Frames(3);
		// At speed 40 the field of view is expected to be 77 and the camshake pitch 3 degrees;
		// braking should raise the pitch above that.
		Assert.Equal(77, Get<Camera>("Camera_back").fieldOfView, 3);
		Assert.Equal(3, At("camshake").localEulerAngles.x, 2);
		Assert.NotEqual(At("camshake").rotation.eulerAngles, At("Camera_back").rotation.eulerAngles);
		Engine.Keys("Space");
		Engine.Frames(10);
		Assert.True(At("camshake").localEulerAngles.x > 3.1f);
	}

	[Fact]
	public void OtherCamerasFollowTheBike() {
		Engine.Frames(1);
		Speed(30);
		Engine.Keys("Mouse1");
		Engine.Frames(30);
		Vector3 bike = At("bike").position;
		Assert.Equal(bike.y + 5, At("Camera_chase").position.y, 2);
		// The chase camera is expected to sit 5 units above the bike and about 45.28 units away
		// from it.
		Assert.Equal(45.28f, (At("Camera_chase").position - bike).magnitude, 1);
		Assert.True(Get<Camera>("Camera_lookat").fieldOfView > 60);
		Transform main = At("Camera_main");
		// A dot product above 0.99 means the main camera points within about 8 degrees of the
		// bike.
		Assert.True(Vector3.Dot(main.rotation * Vector3.forward, (bike - main.position).normalized) > 0.99f);
	}

	[Fact]
	public void WindFollowsSpeed() {
		// At speed 50 the four wind sounds settle, after 70 frames, at the volumes and pitches
		// checked.
		Speed(50);
		Engine.Frames(70);
		Assert.Equal(0.25f, Get<AudioSource>("wind").volume, 3);
		Assert.Equal(1.1f, Get<AudioSource>("wind2").pitch, 3);
		Assert.Equal(4, Get<AudioSource>("wind3").volume);
		Assert.Equal(0.675f, Get<AudioSource>("clothwind").pitch, 3);
	}

	[Fact]
	public void BikeSoundsRollSpinAndSqueal() {
		Ride();
		Speed(10);
		// The rear wheel's spin sets the pitch of the back wheel sound. The spin of the front
		// wheel, set later, together with Space, sets the brake squeal.
		Engine.Set("rear_wheel.Rigidbody.angularVelocity", "0,10,0");
		Engine.Frames(2);
		Assert.Equal(0.008f, Get<AudioSource>("wheel_sound").volume, 4);
		Assert.InRange(Get<AudioSource>("wheel_back_sound").pitch, 0.85f, 0.9f);
		Engine.Set("front_wheel.Rigidbody.angularVelocity", "0,50,0");
		Engine.Keys("Space");
		Engine.Frames(10);
		Assert.True(Get<AudioSource>("brake_sound").volume > 0);
	}

	[Fact]
	public void GrassAndSmallHitsPlaySounds() {
		Engine.Frames(1);
		Speed(25);
		Engine.Touch("bike", "grass");
		Engine.Frames(2);
		Assert.Equal(0.5f, Get<AudioSource>("grass").volume, 3);
		Assert.True(Get<AudioSource>("grass").isPlaying);
		// Like the grass check above it, this relies on PlayOneShot, which counts as playing for
		// the clip's length.
		Engine.Touch("bike_hit", "rock");
		Assert.True(Get<AudioSource>("bike_hit").isPlaying);
	}

	[Fact]
	public void ParticlesRemoveThemselves() {
		// The particle object is expected to be there after 100 frames and removed by frame 130.
		Engine.Frames(100);
		Assert.NotNull(Engine.Find("particles"));
		Engine.Frames(30);
		Assert.Null(Engine.Find("particles"));
	}

	[Fact]
	public void F2Quits() {
		Engine.Keys("F2");
		Engine.Frames(1);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ScoreFormulaAndDifficultyLabels() {
		// With finishtrig set, one frame computes the score. Difficulty 3000, multiplier 1,
		// divider 1 and timer 60 must give 8333 and "Hard ride".
		Buffer.difficulty1 = 3000;
		Buffer.multiplierx1 = 1;
		Buffer.dividerx1 = 1;
		Buffer.finishtrig = 1;
		Buffer.timer1 = 60;
		Engine.Frames(1);
		Assert.Equal(8333, Buffer.scorex1);
		Assert.Equal("Hard ride", Buffer.difficulty2);
		// Each case runs one more frame with the same timer and multiplier. The label depends only
		// on difficulty1, with 0 falling into "Ultra ride" like 7001.
		foreach(var (difficulty, label) in new[] { (1, "Easy ride"), (4001, "Complex ride"), (7001, "Ultra ride"), (0, "Ultra ride") }) {
			Buffer.difficulty1 = difficulty;
			Engine.Frames(1);
			Assert.Equal(label, Buffer.difficulty2);
		}
	}

	[Fact]
	public void PathTriggersCountOnceDividerEarlyMultiplierAfterMainStart() {
		Engine.Frames(1);
		// Part between two touches makes the second touch a new contact, yet path_hard still adds
		// its 2500 only once.
		Engine.Touch("Cube_board", "path_hard");
		Engine.Part("Cube_board", "path_hard");
		Engine.Touch("Cube_board", "path_hard");
		Assert.Equal(2500, Buffer.difficulty1);
		Assert.Equal(0, Buffer.multiplierx1);
		// After 250 frames it is too late for the divider. Main start is now the first trigger the
		// multiplier counts.
		Engine.Frames(250);
		Engine.Touch("Cube_board", "path_main_start");
		Assert.Equal(0, Buffer.dividerx1);
		Assert.Equal(1, Buffer.multiplierx1);
	}

	[Fact]
	public void HopOnlyOnTheGroundAndOneAtATime() {
		// R is pressed before any ground contact and must not start a hop.
		Engine.Keys("R");
		Engine.Frames(5);
		Assert.Equal(0, Buffer.bunny);
		Engine.Touch("grcollider", "ground");
		Engine.Keys();
		Engine.Frames(1);
		// Q is pressed after all keys were released, so it is a new press. E follows while that
		// hop is under way and must not change bunny from 25.
		Engine.Keys("Q");
		Engine.Frames(3);
		Engine.Keys("E");
		Engine.Frames(3);
		Assert.Equal(25, Buffer.bunny);
	}

	[Fact]
	public void HeadImpactOver15Crashes() {
		Engine.Frames(2);
		// With the head still, the stub's Collision gives a relative velocity of (0,0,10). Its
		// size, 10, must not crash; after Part and a new touch at -20, the size 20 must.
		Engine.Set("rock.Rigidbody.velocity", "0,0,-10");
		Engine.Touch("Head", "rock");
		Engine.Frames(2);
		Assert.False(Buffer.crashed1);
		Engine.Part("Head", "rock");
		Engine.Set("rock.Rigidbody.velocity", "0,0,-20");
		Engine.Touch("Head", "rock");
		Engine.Frames(2);
		Assert.True(Car.RAGDOLLdropped);
		// A head crash is expected to leave the rear hinge unbreakable, unlike the stretched-frame
		// crash, which sets the break force to 1.
		Assert.Equal(float.PositiveInfinity, Get<HingeJoint>("rear_wheel").breakForce);
	}

	[Fact]
	public void SteeringLimitNarrowsWithSpeed() {
		Engine.Frames(1);
		Speed(10);
		Engine.Keys("RightArrow");
		Engine.Frames(200);
		// Held right steering settles at about 37 degrees at speed 10, and narrows to about 15
		// degrees within 5 frames at speed 25.
		Assert.InRange(At("fork").localEulerAngles.y, 36.5f, 37);
		Speed(25);
		Engine.Frames(5);
		Assert.InRange(At("fork").localEulerAngles.y, 14.5f, 15);
	}

	[Fact]
	public void SlipsMended() {
		// holdcontrol1 is expected to be on at frame 120 and off by frame 190.
		Engine.Frames(120);
		Assert.True(Car.holdcontrol1);
		Engine.Frames(70);
		Assert.False(Car.holdcontrol1);
		Engine.Touch("grcollider", "ground");
		// DownArrow spins the front wheel the other way from UpArrow in
		// RidePedalsSteersLeansAndBalances, so y is positive.
		Engine.Keys("DownArrow");
		Engine.Frames(5);
		Assert.True(Get<Rigidbody>("front_wheel").angularVelocity.y > 0);
		// At speed 120, wind3 keeps the volume of 4 it had at 50, while the pitches of wind and
		// clothwind rise to 2.2 and 1.2.
		Speed(120);
		Engine.Frames(2);
		Assert.Equal(2.2f, Get<AudioSource>("wind").pitch, 3);
		Assert.Equal(1.2f, Get<AudioSource>("clothwind").pitch, 3);
		Assert.Equal(4, Get<AudioSource>("wind3").volume);
	}
}
