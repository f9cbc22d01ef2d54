// Stand-in for the engine's sound, animation, particles, text, cameras and art: no sound output or
// renderer. They hold what is set; a sound played prints a line and plays for its clip's length.
using System;
using System.Globalization;

namespace UnityEngine {
	public class AudioClip : Object {
		public readonly float length;

		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public float pitch = 1;
		public float time;
		float playsUntil;

		public bool isPlaying { get { return Engine.time < playsUntil; } }

		public void PlayOneShot(AudioClip clip) {
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "sound {0} on {1} volume {2:0.###} pitch {3:0.###}", clip.name, name, volume, pitch));
			playsUntil = Engine.time + clip.length;
		}
	}

	public class Animation : Behaviour {
		public string playing;
		public bool isPlaying;
		public bool playAutomatically;
		public bool animatePhysics;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		public void CrossFade(string animation, float fadeLength) {
			playing = animation;
			isPlaying = true;
		}
	}

	public class ParticleSystem : Component {
		public float duration = 5;
		readonly float born = Engine.time;

		public bool IsAlive() { return Engine.time - born < duration; }
	}

	public class GUIText : Behaviour {
		public string text = "";
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
	}

	public class Terrain : Component {
		public float detailObjectDistance = 80;
	}

	public class Texture2D : Object {
	}

	public class GUIStyle {
	}
}
