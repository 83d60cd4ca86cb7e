// A stand-in for the Unity engine, not the engine itself: only the members that this project calls.
// Host holds the scene and plays it frame by frame on a simulated clock, so nothing really waits.
// There is no rendering, physics, rotation, Update() or object activation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	// Rotation is not simulated: identity is the only value.
	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion();
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		// Both ends can be drawn.
		public static float Range(float min, float max) {
			return min + (max - min) * (random.Next(0x1000001) / (float)0x1000000);
		}

		// The upper end is never drawn.
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Object
	{
		public string name;

		// Clones a GameObject with its tag and copies of its components, at the given position.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.tag = source.tag;
			clone.transform.position = position;
			foreach (Component component in source.components) {
				if (!(component is Transform)) {
					clone.add((Component)component.MemberwiseClone());
				}
			}
			return clone as T;
		}
	}

	public class Component : Object
	{
		internal GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}
	}

	public class Transform : Component
	{
		public Vector3 position;

		public void Translate(float x, float y, float z) {
			position = position + new Vector3(x, y, z);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// Finds this behaviour's IEnumerator method of that name and runs it at once up to its first
		// yield; Host resumes it from there.
		public void StartCoroutine(string methodName) {
			MethodInfo method = GetType().GetMethod(methodName, Host.anyInstance);
			Host.resume((IEnumerator)method.Invoke(this, null));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = (Transform)add(new Transform());
			Host.objects.Add(this);
		}

		internal Component add(Component component) {
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component, new() {
			return (T)add(new T());
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component component in components) {
				if (component is T found) {
					return found;
				}
			}
			return null;
		}

		// Calls the method of that name on each component that has one.
		public void SendMessage(string methodName) {
			foreach (Component component in components.ToArray()) {
				component.GetType().GetMethod(methodName, Host.anyInstance, null, Type.EmptyTypes, null)?.Invoke(component, null);
			}
		}

		public static GameObject Find(string name) {
			return Host.objects.Find(found => found.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Host.objects.FindAll(found => found.tag == tag).ToArray();
		}
	}

	// The stand-in's own host, not a Unity class: the scene, its coroutines and the simulated clock.
	public static class Host
	{
		public const float frameTime = 0.02f;
		public static float time;
		static int frames;
		internal const BindingFlags anyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<GameObject> objects = new List<GameObject>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static Dictionary<IEnumerator, float> waiting = new Dictionary<IEnumerator, float>();

		// Plays one frame: Start() once on each enabled MonoBehaviour that has not started, then each
		// coroutine whose wait has run out.
		public static void frame() {
			time = frames++ * frameTime;
			foreach (GameObject found in objects.ToArray()) {
				foreach (Component component in found.components.ToArray()) {
					if (component is MonoBehaviour behaviour && behaviour.enabled && started.Add(behaviour)) {
						behaviour.GetType().GetMethod("Start", anyInstance)?.Invoke(behaviour, null);
					}
				}
			}
			foreach (KeyValuePair<IEnumerator, float> routine in new List<KeyValuePair<IEnumerator, float>>(waiting)) {
				if (routine.Value <= time) {
					resume(routine.Key);
				}
			}
		}

		internal static void resume(IEnumerator routine) {
			if (routine.MoveNext()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				waiting[routine] = time + (wait == null ? 0 : wait.seconds);
			} else {
				waiting.Remove(routine);
			}
		}

		// Empties the scene, its coroutines and the clock for the next run.
		public static void clear() {
			objects.Clear();
			started.Clear();
			waiting.Clear();
			frames = 0;
			time = 0;
		}
	}
}
