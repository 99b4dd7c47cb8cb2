// Stand-in for the Unity engine, not the engine: the members of namespace UnityEngine that the
// scripts in src/ call, and a plain loop (Engine) that does the engine's part for one fixed step.
// Nothing is rendered and no sound is played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	// The scene and its loop
	public static class Engine {
		public static List<GameObject> scene = new List<GameObject>();
		static List<IEnumerator> coroutines = new List<IEnumerator>();
		internal static Dictionary<Object, float> doomed = new Dictionary<Object, float>();

		// Empties the scene and sets the clock back, as loading a new scene would
		public static void Reset(){
			scene.Clear();
			coroutines.Clear();
			doomed.Clear();
			Time.time = 0;
		}

		// One fixed step: Start, FixedUpdate, waiting coroutines, Update, then the clock moves on
		// and objects whose Destroy time has come leave the scene
		public static void Step(){
			foreach (Component c in Live().Where(c => !c.started)){
				c.started = true;
				// An IEnumerator Start runs as a coroutine
				IEnumerator routine = Call(c, "Start") as IEnumerator;
				if (routine != null) StartCoroutine(routine);
			}
			foreach (Component c in Live()) Call(c, "FixedUpdate");
			// Whatever a coroutine waits on (WaitForFixedUpdate, a WWW) is ready after the FixedUpdates
			IEnumerator[] waiting = coroutines.ToArray();
			coroutines.Clear();
			foreach (IEnumerator routine in waiting) StartCoroutine(routine);
			foreach (Component c in Live()) Call(c, "Update");
			Time.time += Time.deltaTime;
			foreach (KeyValuePair<Object, float> due in doomed.Where(d => d.Value <= Time.time).ToList()){
				doomed.Remove(due.Key);
				due.Key.destroyed = true;
				GameObject gone = due.Key as GameObject;
				if (gone != null) scene.Remove(gone);
				else ((Component)due.Key).gameObject.components.Remove((Component)due.Key);
			}
		}

		// Steps the loop for the given game time
		public static void Run(float seconds){
			for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Step();
		}

		internal static void StartCoroutine(IEnumerator routine){
			if (routine.MoveNext()) coroutines.Add(routine);
		}

		static List<Component> Live(){
			return scene.Where(o => o.active).SelectMany(o => o.components).ToList();
		}

		// Messages are found by name, private ones too
		internal static object Call(object target, string name, params object[] args){
			MethodInfo method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method == null ? null : method.Invoke(target, args);
		}
	}

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o){
			return (object)o != null && !o.destroyed;
		}

		// A copy of a GameObject enters the scene at the given pose
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			GameObject from = (GameObject)original;
			GameObject copy = new GameObject(from.name + "(Clone)");
			copy.tag = from.tag;
			copy.active = from.active;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in from.components){
				Component part = (Component)c.MemberwiseClone();
				part.gameObject = copy;
				part.started = false;
				copy.components.Add(part);
			}
			return copy;
		}

		// Gone t seconds of game time later, at the end of a step
		public static void Destroy(Object obj, float t = 0){
			Engine.doomed[obj] = Time.time + t;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name){
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.scene.Add(this);
		}

		// Awake runs as the component is added
		public Component AddComponent(Type type){
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.Call(c, "Awake");
			return c;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type){
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public static GameObject[] FindGameObjectsWithTag(string tag){
			return Engine.scene.Where(o => o.active && o.tag == tag).ToArray();
		}

		public void SendMessage(string methodName, object value){
			foreach (Component c in components.ToList()) Engine.Call(c, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal bool started;

		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }

		public Component GetComponent(Type type){
			return gameObject.GetComponent(type);
		}

		public bool CompareTag(string tag){
			return gameObject.tag == tag;
		}
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator routine){
			Engine.StartCoroutine(routine);
		}

		public static void print(object message){
			Console.WriteLine(message);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Vector3 TransformPoint(Vector3 point){
			return position + rotation * point;
		}

		public void Rotate(float x, float y, float z, Space relativeTo){
			Quaternion turn = Quaternion.Euler(x, y, z);
			rotation = relativeTo == Space.World ? turn * rotation : rotation * turn;
		}
	}

	public enum Space { World, Self }

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Material {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class Mesh : Object {
		Vector3[] points = new Vector3[0];

		// Copied in and out, as in Unity
		public Vector3[] vertices {
			get { return (Vector3[])points.Clone(); }
			set { points = (Vector3[])value.Clone(); }
		}

		// Nothing is rendered, so nothing reads normals
		public void RecalculateNormals(){
		}
	}

	public class ParticleEmitter : Component {
		public bool emit;
	}

	// Velocity is set from outside; nothing here moves the character
	public class CharacterController : Component {
		public Vector3 velocity;
	}

	// A plane through its object's position, facing its object's up
	public class Collider : Component {
	}

	public struct RaycastHit {
		public Vector3 point;
		public Vector3 normal;
		public Collider collider;
	}

	public static class Physics {
		// The nearest collider within distance along a direction of length 1
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance){
			hit = new RaycastHit();
			bool found = false;
			foreach (GameObject o in Engine.scene.Where(o => o.active)){
				Collider c = o.GetComponent<Collider>();
				Vector3 normal = o.transform.rotation * Vector3.up;
				float along = Vector3.Dot(direction, normal);
				if (!c || along == 0) continue;
				float d = Vector3.Dot(o.transform.position - origin, normal) / along;
				if (d < 0 || d > distance) continue;
				distance = d;
				found = true;
				hit = new RaycastHit { point = origin + direction * d, normal = normal, collider = c };
			}
			return found;
		}
	}

	public class AudioClip : Object {
	}

	// No sound is played: Play counts, so that a run can tell what was heard
	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1;
		public int timesPlayed;

		public void Play(){
			timesPlayed++;
		}
	}

	// Reads the file at once
	public class WWW {
		public string data;

		public WWW(string url){
			data = File.ReadAllText(url);
		}
	}

	public static class Application {
		// The program's own folder
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
	}

	public class WaitForFixedUpdate {
	}

	public static class QualitySettings {
		static int level;

		public static int GetQualityLevel(){
			return level;
		}

		public static void SetQualityLevel(int index){
			level = index;
		}
	}

	public static class Time {
		public static float time;
		public const float deltaTime = 0.02f;
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range(int min, int max){
			return random.Next(min, max);
		}
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t){
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}
}
