// Stand-in for the engine's object model: objects, components, behaviours and the transform
// hierarchy, with only the members that src/, the start and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>An Object tests false once it is destroyed.</summary>
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>Removes a component, or an object with its children, at the end of the frame.</summary>
		public static void Destroy(Object o) { Engine.doomed.Add(o); }

		/// <summary>
		/// Unlike Unity, which also accepts a component and clones the whole hierarchy, this stub
		/// accepts only a GameObject (anything else throws InvalidCastException) and copies only
		/// that object's own components, not its child objects.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.active = source.active;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach(Component c in source.components.Where(c => !(c is Transform))) {
				copy.Attach(c.Copy());
			}
			return copy;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		bool activeSelf = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public bool active { get { return activeSelf; } set { SetActive(value); } }
		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SetActive(bool value) {
			activeSelf = value;
			if(activeInHierarchy) {
				foreach(MonoBehaviour b in GetComponentsInChildren(typeof(MonoBehaviour), false)) {
					Engine.Wake(b);
				}
			}
		}

		/// <summary>Adds the component, after the ones that its RequireComponent attributes name.</summary>
		public T AddComponent<T>() where T : Component {
			foreach(RequireComponent r in typeof(T).GetCustomAttributes(typeof(RequireComponent), true)) {
				if(GetComponent(r.type) == null) {
					Attach((Component)Activator.CreateInstance(r.type));
				}
			}
			return (T)Attach((Component)Activator.CreateInstance(typeof(T)));
		}

		internal Component Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			if(c is MonoBehaviour b) {
				Engine.behaviours.Add(b);
				if(activeInHierarchy) {
					Engine.Wake(b);
				}
			}
			return c;
		}

		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive) {
			if(!includeInactive && !activeInHierarchy) {
				return new Component[0];
			}
			return components.Where(type.IsInstanceOfType)
				.Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren(type, includeInactive))).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		/// <summary>
		/// MemberwiseClone is shallow, so a copied component shares arrays, lists and other
		/// referenced objects with the original; Unity's Instantiate gives the clone its own copies
		/// of serialized arrays and lists.
		/// </summary>
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	/// <summary>
	/// The base of the game's scripts. The stand-in finds their message methods (Awake, Start,
	/// Update, FixedUpdate, OnGUI, OnTrigger..., OnCollision...) by name.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		internal override Component Copy() {
			MonoBehaviour b = (MonoBehaviour)base.Copy();
			b.awoken = b.started = false;
			return b;
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = Quaternion.Normalize(parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value); }
		}

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if(parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if(value != null) {
					value.children.Add(this);
				}
				position = p;
				rotation = r;
			}
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position, Vector3.up); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}
}
