// A plain stand-in for the engine's object model: game objects, components and their transforms.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		internal virtual bool alive => !destroyed;

		/// <summary>
		/// Only this conversion treats a destroyed object as false; == is not overloaded here, so a
		/// destroyed object still differs from null, while in Unity it compares equal to null.
		/// </summary>
		public static implicit operator bool (Object o) => o != null && o.alive;

		// The object leaves at the end of the frame.
		public static void Destroy (Object o) => Engine.doomed.Add(o);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		internal override bool alive => !destroyed && (transform.parent == null || transform.parent.gameObject.alive);

		public T AddComponent<T> () where T : Component, new()
		{
			// No Awake or OnEnable runs here, unlike Unity, which calls Awake at once; Start waits
			// for the next Engine.Frame.
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : Component => (T)components.Find(c => c is T);
		public NetworkView networkView => GetComponent<NetworkView>();
		public static GameObject Find (string name) => Engine.objects.Find(g => g && g.name == name);
		/// <summary>
		/// An undefined tag gives an empty array here; Unity throws for a tag not defined in the
		/// project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.objects.FindAll(g => g && g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal override bool alive => !destroyed && gameObject.alive;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Collider collider => GetComponent<Collider>();
		public NetworkView networkView => GetComponent<NetworkView>();
		public GUIText guiText => GetComponent<GUIText>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	// Scale is kept but not passed on to children.
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform root => parent == null ? this : parent.root;

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles => rotation.eulerAngles;

		public Vector3 forward => rotation * Vector3.forward;
		public void Rotate (Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler(eulerAngles);
		public void Translate (Vector3 translation) => position = position + rotation * translation;
		/// <summary>
		/// Scale is ignored here; Unity's inverse transform divides by it.
		/// </summary>
		public Vector3 InverseTransformPoint (Vector3 point) => Quaternion.Inverse(rotation) * (point - position);
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D (int width, int height) { }
	}

	public class Material
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Texture mainTexture;
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public void SetColor (string property, Color value) => colors[property] = value;
		public Color GetColor (string property) => colors.GetValueOrDefault(property);
		public void SetFloat (string property, float value) => floats[property] = value;
		public float GetFloat (string property) => floats.GetValueOrDefault(property);
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Mesh
	{
		public Vector3[] vertices;
		public Color[] colors;
		public int[] triangles;

		public Mesh () => Clear();

		public void Clear ()
		{
			vertices = new Vector3[0];
			colors = new Color[0];
			triangles = new int[0];
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUIText : Component
	{
		public string text;
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera mainCamera => Engine.objects.Find(g => g && g.tag == "MainCamera" && g.GetComponent<Camera>())?.GetComponent<Camera>();

		// x and y run from 0 to 1 across the view, z is the distance in front of the camera.
		public Vector3 WorldToViewportPoint (Vector3 position)
		{
			Vector3 p = transform.InverseTransformPoint(position);
			float height = p.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
			float width = height * Screen.width / Screen.height;
			return new Vector3(0.5f + p.x / width / 2, 0.5f + p.y / height / 2, p.z);
		}
	}

	public class AudioSource : Behaviour
	{
		float level = 1;
		public bool isPlaying { get; private set; }
		public float volume { get => level; set => level = Mathf.Clamp01(value); }
		/// <summary>
		/// isPlaying stays true until Pause here; in Unity it turns false when a clip that does not
		/// loop ends.
		/// </summary>
		public void Play () => isPlaying = true;
		public void Pause () => isPlaying = false;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		public float minEmission, maxEmission;
	}

	public class Collider : Behaviour { }

	public class CapsuleCollider : Collider
	{
		public float radius;
	}

	public class HideInInspector : Attribute { }

	public class RPC : Attribute { }
}
