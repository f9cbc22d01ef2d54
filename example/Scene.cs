// The scene that the engine would load, built in code: every script of src/ on an object, each
// public reference that a script uses filled with an object of the scene, and the values that the
// scene would hold. Engine.Start(Scene.Build) builds it, and Application.LoadLevel(0) again.
using UnityEngine;

public static class Scene {
	/// <summary>
	/// Eight start points. Build puts each at x = index × 100 and height 50, so Ridge (index 5)
	/// stands at (500, 50, 0). The array goes to Interface.spown in this order.
	/// </summary>
	public static readonly string[] startNames = { "Main start", "Forest", "Rocks", "Drop", "Canyon", "Ridge", "Village", "2D" };

	/// <summary>
	/// The new object is placed at the parent's world position plus (x, y, z), or at (x, y, z) when
	/// there is no parent, and only then parented, so the offset is always taken from where the
	/// parent stands now. Example: fork sits at (0, 0.6, 0.5), so front_wheel, offset (0, -1, 0.3)
	/// from it, lands at (0, -0.4, 0.8).
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x, float y, float z) {
		GameObject g = new GameObject(name);
		g.transform.position = (parent ? parent.transform.position : Vector3.zero) + new Vector3(x, y, z);
		g.transform.parent = parent ? parent.transform : null;
		return g;
	}

	/// <summary>
	/// Makes a root object with a trigger box collider and then the script T, returned so Build can
	/// fill its fields; the three path triggers and the finish are made this way.
	/// </summary>
	static T Trigger<T>(string name, float x, float y, float z) where T : MonoBehaviour {
		GameObject g = Obj(name, null, x, y, z);
		g.AddComponent<BoxCollider>().isTrigger = true;
		return g.AddComponent<T>();
	}

	/// <summary>
	/// Each sound gets its own child object at the parent's position (or the origin) and an
	/// AudioSource that starts silent at volume 0; callers add the sound script to
	/// source.gameObject.
	/// </summary>
	static AudioSource Sound(string name, GameObject parent) {
		AudioSource source = Obj(name, parent, 0, 0, 0).AddComponent<AudioSource>();
		source.volume = 0;
		return source;
	}

	/// <summary>
	/// Gives two clips per sound, named by suffix: Clips("hit") gives hit1 and hit2.
	/// </summary>
	static AudioClip[] Clips(string name) { return new[] { new AudioClip(name + "1", 0.5f), new AudioClip(name + "2", 0.8f) }; }

	public static void Build() {
		// This is the scene's one VarBufferScr, and the same instance goes as bfcar1 to the
		// controller, the finish, all three path triggers, the interface, the walker and the
		// camera manager.
		VarBufferScr buffer = Obj("VarBuffer", null, 0, 0, 0).AddComponent<VarBufferScr>();

		// The bike: the frame body, with the other bodies hung under it.
		GameObject bike = Obj("bike", null, 0, 0, 0);
		Rigidbody frame = bike.AddComponent<Rigidbody>();
		bike.AddComponent<BoxCollider>();
		Rigidbody fork = Obj("fork", bike, 0, 0.6f, 0.5f).AddComponent<Rigidbody>();
		Rigidbody rearWheel = Obj("rear_wheel", bike, 0, -0.4f, -0.6f).AddComponent<Rigidbody>();
		rearWheel.gameObject.AddComponent<HingeJoint>();
		Rigidbody frontWheel = Obj("front_wheel", fork.gameObject, 0, -1, 0.3f).AddComponent<Rigidbody>();
		// This object sits under the rear wheel (same z of -0.6, half a unit lower);
		// Car_controller gets it as grcollider and its collision_play as cp_grcollider.
		GameObject ground_collider = Obj("grcollider", bike, 0, -0.9f, -0.6f);
		ground_collider.AddComponent<BoxCollider>();
		ground_collider.AddComponent<HingeJoint>();
		GameObject front_collider = Obj("grcollider_front", bike, 0, -0.9f, 0.8f);
		front_collider.AddComponent<BoxCollider>();
		Obj("Cube_board", bike, 0, 0.3f, 0).AddComponent<BoxCollider>();
		GameObject hit = Obj("bike_hit", bike, 0, 0.2f, 0);
		hit.AddComponent<BoxCollider>().isTrigger = true;
		hit.AddComponent<AudioSource>();
		hit.AddComponent<minicollision>().aclips = Clips("hit");
		GameObject handlebar = Obj("handlebar", fork.gameObject, 0, 0.4f, 0);
		handlebar.AddComponent<Animation>();

		// The rider: a ragdoll whose limbs get their colliders at the crash.
		GameObject ragdoll = Obj("RAGDOLL", bike, 0, 1, -0.2f);
		ragdoll.AddComponent<Animation>();
		GameObject bip = Obj("RAGDOLL_bip", ragdoll, 0, 0, 0);
		bip.AddComponent<BoxCollider>().enabled = false;
		foreach(string limb in new[] { "arm_l", "arm_r", "leg_l", "leg_r" }) {
			GameObject g = Obj(limb, bip, 0, 0, 0);
			g.AddComponent<CapsuleCollider>().enabled = false;
			// Only the two arms start active; both legs start inactive, and every limb's capsule
			// collider starts disabled.
			g.active = limb.StartsWith("arm");
		}
		GameObject head = Obj("Head", bip, 0, 0.8f, 0.1f);
		head.AddComponent<BoxCollider>();
		GameObject falling = Obj("falltrig", ragdoll, 0, 0, 0);
		CapsuleCollider falltrig = falling.AddComponent<CapsuleCollider>();
		falltrig.isTrigger = true;
		// The fall trigger starts disabled and goes to Car_controller as falltrig.
		falltrig.enabled = false;
		falling.AddComponent<AudioSource>();
		falling.AddComponent<fall>().aclips = Clips("fall");

		// The rider's camera rig, which comes off the bike at a crash.
		GameObject camobjstatic = Obj("camobjstatic", null, 0, 0, 0);
		GameObject camobj = Obj("camobj", bike, 0, 1.5f, -0.5f);
		camobj.AddComponent<Rigidbody>();
		ConfigurableJoint detachcam = camobj.AddComponent<ConfigurableJoint>();
		BoxCollider camBox = camobj.AddComponent<BoxCollider>();
		camBox.enabled = false;
		GameObject camshake = Obj("camshake", camobj, 0, 0, 0);
		BoxCollider shakerBox = camshake.AddComponent<BoxCollider>();
		GameObject back = Obj("Camera_back", camshake, 0, 0.3f, -1.5f);
		Camera cam1 = back.AddComponent<Camera>();
		cam_shke shake = back.AddComponent<cam_shke>();
		shake.par1 = camshake.transform;
		shake.bodyis1 = frame;
		// The back camera's object starts inactive, so its cam_shke gets no Start or Update until
		// something activates it; the same Camera is car.cam1 and cameras.camera_b.
		back.active = false;

		// The course: start points, the main start beside the first, path triggers, the finish.
		Transform[] starts = new Transform[startNames.Length];
		for(int i = 0; i < starts.Length; i++) {
			starts[i] = Obj(startNames[i], null, i * 100, 50, 0).transform;
		}
		// It is offset 5 in z from Main start at (0, 50, 0), so this trigger stands at (0, 50, 5).
		path_score mainStart = Trigger<path_score>("path_main_start", 0, 50, 5);
		mainStart.score_cost = 1000;
		mainStart.main_start_locker = 1;
		mainStart.score_divider = 1;
		mainStart.score_multiplier1 = 1;
		path_score hard = Trigger<path_score>("path_hard", 0, 40, 100);
		hard.score_cost = 2500;
		hard.score_multiplier1 = 1;
		path_score secret = Trigger<path_score>("path_secret", 20, 30, 150);
		secret.score_cost = 4000;
		secret.score_secret = 1;
		// The finish trigger at z = 300 receives the controller and the shared buffer further
		// down.
		c finish = Trigger<c>("finish", 0, 0, 300);
		Obj("ground", null, 0, -1, 0).AddComponent<BoxCollider>();
		GameObject rock = Obj("rock", null, 5, 0, 20);
		rock.tag = "TR";
		rock.AddComponent<BoxCollider>();
		rock.AddComponent<Rigidbody>();
		GameObject grass = Obj("grass", null, 0, 0, 40);
		grass.AddComponent<BoxCollider>().isTrigger = true;
		grass.AddComponent<AudioSource>();
		grass.AddComponent<grasszone>().aclips = Clips("grass");
		// This box is kept 100 units below the ground and handed to the controller as box1.
		GameObject box = Obj("box", null, 0, -100, 0);
		box.AddComponent<BoxCollider>();
		box.AddComponent<Rigidbody>();
		GameObject terrain = Obj("terrain", null, 0, -1, 0);
		Terrain tr = terrain.AddComponent<Terrain>();
		GameObject particles = Obj("particles", null, 0, 0, 10);
		particles.AddComponent<ParticleSystem>().duration = 2;
		particles.AddComponent<PT_selfdestroy>();

		// The controller that drives it all.
		Car_controller car = bike.AddComponent<Car_controller>();
		car.bodyIs1 = frame;
		car.bodyIs2 = fork;
		car.bodyIs3 = rearWheel;
		car.bodyIs4 = frontWheel;
		car.bodyIs4Mat = new PhysicMaterial();
		car.bodyRes1 = Obj("res1", bike, 0, 0.5f, -0.3f).AddComponent<Rigidbody>();
		car.bodyRes2 = Obj("res2", bike, 0, 0.5f, 0.3f).AddComponent<Rigidbody>();
		car.bodysolver1 = Obj("solver", bike, 0, 0, 0).AddComponent<Rigidbody>();
		car.testbox = Obj("testbox", null, 0, 0, 0).transform;
		car.fork_spring = fork.gameObject.AddComponent<ConfigurableJoint>();
		car.grcollider = ground_collider;
		// This collision_play is the same instance that the wheel rolling sound reads through
		// car.cp_grcollider.
		car.cp_grcollider = ground_collider.AddComponent<collision_play>();
		car.cp_grcollider_front = front_collider.AddComponent<collision_play>();
		car.controlx1 = Obj("controlx1", bike, 0, 0, 0.3f).transform;
		car.controlx2 = Obj("controlx2", rearWheel.gameObject, 0, 0.4f, 0.3f).transform;
		car.handlebar1 = handlebar;
		car.RAGDOLL = ragdoll;
		car.RAGDOLL_bip = bip;
		car.RAGDOLL_bip2 = Obj("RAGDOLL_bip2", bip, 0, 0, 0);
		// The bip's box collider, disabled earlier, reaches the controller here.
		car.RAGDOLLcollision1 = bip.GetComponent<BoxCollider>();
		car.Head_collider = head.AddComponent<collision_play>();
		car.detachcam = detachcam;
		car.cam_collider_box = camBox;
		car.shaker_collider_box = shakerBox;
		car.control = Obj("control", bike, 0, 0.8f, 0.5f).transform;
		car.falltrig = falltrig;
		car.box1 = box;
		car.cam1 = cam1;
		car.camshake = camshake.transform;
		car.camobj = camobj;
		car.camobjstatic = camobjstatic;
		car.hands1 = Obj("hands", handlebar, 0, 0, 0);
		car.starttimer1 = 3;
		car.ter = terrain;
		car.bfcar1 = buffer;
		finish.CarScript = car;
		finish.bfcar1 = buffer;
		foreach(path_score p in new[] { mainStart, hard, secret }) {
			p.bfcar1 = buffer;
		}

		// The screen: the interface, the music and the FPS counter.
		Interface ui = Obj("Interface", null, 0, 0, 0).AddComponent<Interface>();
		ui.car1 = car;
		ui.car1_position = bike.transform;
		ui.bfcar1 = buffer;
		ui.Helper_Meters = Obj("Helper_Meters", bike, 0, 2, 0);
		ui.BigFontStyle = new GUIStyle();
		ui.GREENFontStyle = new GUIStyle();
		ui.spown = starts;
		ui.fadeOutTexture = new Texture2D();
		Sound("music", null).gameObject.AddComponent<DnB>().Style1 = new GUIStyle();
		GameObject fpsText = Obj("FPS", null, 0, 0, 0);
		fpsText.AddComponent<GUIText>();
		// The FPS counter sits on the object that holds the GUIText, and the controller reaches
		// the terrain through fps2.TR1.
		car.fps2 = fpsText.AddComponent<FPS_COUNTER>();
		car.fps2.TR1 = tr;

		// The walker that the rider becomes off the bike.
		GameObject walker = Obj("walker", null, 0, 0, -20);
		// The walker starts 20 units behind the origin; Camera_fp, its child, stands 1.6 above it.
		walker.AddComponent<FPSInputController>().bfcar1 = buffer;

		// The other cameras.
		Camera_Menager cameras = Obj("cameras", null, 0, 0, 0).AddComponent<Camera_Menager>();
		cameras.camera_b = cam1;
		cameras.camera_f = Obj("Camera_chase", null, 0, 5, -45).AddComponent<Camera>();
		cameras.camera_f.gameObject.AddComponent<CamSmooth>().target = bike.transform;
		cameras.camera_movie = Obj("Camera_lookat", null, 30, 10, 0).AddComponent<Camera>();
		lookAt look = cameras.camera_movie.gameObject.AddComponent<lookAt>();
		look.target = bike.transform;
		look.aaa = cameras.camera_movie;
		cameras.camera_dirt = Obj("Camera_main", null, -30, 20, 0).AddComponent<Camera>();
		cameras.camera_dirt.gameObject.AddComponent<lookAt_maincam>().target = bike.transform;
		cameras.camera_fp = Obj("Camera_fp", walker, 0, 1.6f, 0).AddComponent<Camera>();
		cameras.bfcar1 = buffer;
		// The camera manager and the controller share one hands object, made under the handlebar.
		cameras.hands1 = car.hands1;

		// The sounds of the wind and the bike.
		Sound("wind", bike).gameObject.AddComponent<bigwind>().carbody = frame;
		Sound("wind2", bike).gameObject.AddComponent<bigwind2>().carbody = frame;
		Sound("wind3", bike).gameObject.AddComponent<bigwind3>().carbody = frame;
		Sound("clothwind", bike).gameObject.AddComponent<clothwind>().carbody = frame;
		whell1sound rolling = Sound("wheel_sound", bike).gameObject.AddComponent<whell1sound>();
		rolling.cp_grcollider = car.cp_grcollider;
		rolling.carbody = frame;
		whell_backsound spin = Sound("wheel_back_sound", bike).gameObject.AddComponent<whell_backsound>();
		spin.carbody = frame;
		spin.whellbody = rearWheel;
		spin.volume1 = 1;
		Sound("brake_sound", bike).gameObject.AddComponent<brake>().whellbody = frontWheel;

		RAGDOLL_b ragdollScript = Obj("ragdoll_b", null, 0, 0, 0).AddComponent<RAGDOLL_b>();
		ragdollScript.RAGDOLL = ragdoll;
		ragdollScript.RAGDOLLbip = bip;
	}
}
