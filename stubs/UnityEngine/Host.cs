// Stand-in for the Unity player loop, and the host's part, which is not Unity's API: level
// builders, loading, frames, touches, keys, prefabs, placing bodies and a reset between tests.
// One frame is one 0.02 s fixed step scaled by Time.timeScale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public float time;
		}

		private const float epsilon = 0.0001f;
		private static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		private static readonly List<GameObject> scene = new List<GameObject>();
		private static readonly List<GameObject> built = new List<GameObject>();
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();
		private static bool loading;
		private static int frame;
		private static float time;
		private static Collider pressed;
		internal static int pendingLevel = -1;

		public static bool HasQuit { get; internal set; }

		// Names of the clips played, in order.
		public static readonly List<string> Played = new List<string>();

		public static IDictionary<string, object> Prefs { get { return PlayerPrefs.values; } }

		public static List<GameObject> Scene { get { return new List<GameObject>(scene); } }

		public static void AddLevel(int index, Action build) { levels[index] = build; }

		public static void LoadLevel(int index)
		{
			pendingLevel = index;
			Load();
		}

		public static void RunSeconds(float seconds)
		{
			for (int i = 0; i < Mathf.RoundToInt(seconds / Time.fixedDeltaTime); i++)
				Frame();
		}

		// finger is the touch's fingerId; the first finger down is 0.
		public static void TouchDown(Vector2 position, int finger = 0) { Touch(finger, position, TouchPhase.Began); }
		public static void TouchMove(Vector2 position, int finger = 0) { Touch(finger, position, TouchPhase.Moved); }
		public static void TouchUp(int finger = 0) { Touch(finger, Array.Find(Input.current, t => t.fingerId == finger).position, TouchPhase.Ended); }

		public static void PressKey(KeyCode key)
		{
			Input.keyDown = key;
			Frame();
		}

		// Keeps the object and its children out of the scene until instantiated.
		public static void Prefab(GameObject prefab)
		{
			prefab.prefab = true;
			scene.Remove(prefab);
			foreach (Transform child in prefab.transform.children)
				Prefab(child.gameObject);
		}

		// What physics would do: the body is put there, and a body it is fixed to moves with it.
		public static void Place(GameObject body, Vector3 position)
		{
			Vector3 shift = position - body.transform.position;
			body.transform.position = position;
			FixedJoint joint = body.GetComponent<FixedJoint>();
			if (joint != null && joint.connectedBody != null)
				joint.connectedBody.transform.position = joint.connectedBody.transform.position + shift;
		}

		public static void Reset()
		{
			foreach (GameObject go in scene.ToArray())
				if (go.transform.parent == null)
					Destroy(go);
			scene.Clear();
			built.Clear();
			routines.Clear();
			doomed.Clear();
			contacts.Clear();
			PlayerPrefs.values.Clear();
			Played.Clear();
			pendingLevel = -1;
			pressed = null;
			frame = 0;
			time = 0f;
			HasQuit = false;
			Time.timeScale = 1f;
			AudioListener.volume = 1f;
			Screen.SetResolution(1920, 1080, true);
			Application.loadedLevel = 0;
			Input.current = new Touch[0];
			Input.keyDown = null;
		}

		public static void Frame()
		{
			frame++;
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
				if (b.awoken && !b.started && !b.destroyed && b.enabled)
				{
					b.started = true;
					Invoke(b, "Start", null);
				}
			if (Time.timeScale > 0f)
			{
				Each("FixedUpdate");
				StepPhysics();
			}
			MouseEvents();
			// LateUpdate is never sent here, unlike Unity, which calls it on each enabled
			// behaviour after Update every frame.
			Each("Update");
			RunRoutines();
			foreach (KeyValuePair<Object, float> pair in doomed.ToArray())
				if (time + epsilon >= pair.Value)
				{
					doomed.Remove(pair);
					Destroy(pair.Key);
				}
			if (pendingLevel >= 0)
				Load();
			Input.keyDown = null;
			Input.current = Array.FindAll(Input.current, t => t.phase != TouchPhase.Ended);
			for (int i = 0; i < Input.current.Length; i++)
			{
				Input.current[i].phase = TouchPhase.Stationary;
				Input.current[i].deltaPosition = new Vector2();
			}
		}

		// A finger keeps its place in Input.touches until it lifts; the fingers after it then move up.
		private static void Touch(int finger, Vector2 position, TouchPhase phase)
		{
			List<Touch> touches = new List<Touch>(Input.current);
			int index = touches.FindIndex(t => t.fingerId == finger);
			if (index < 0)
			{
				index = touches.Count;
				touches.Add(new Touch { fingerId = finger, position = position });
			}
			Touch touch = touches[index];
			touch.deltaPosition = position - touch.position;
			touch.deltaTime = Time.fixedDeltaTime;
			touch.position = position;
			touch.phase = phase;
			touches[index] = touch;
			Input.current = touches.ToArray();
			Frame();
		}

		private static void Load()
		{
			int index = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject go in scene.ToArray())
				if (!go.kept && go.transform.parent == null)
					Destroy(go);
			Application.loadedLevel = index;
			loading = true;
			levels[index]();
			loading = false;
			Live(built);
			foreach (GameObject go in scene.ToArray())
				Message(go, "OnLevelWasLoaded", index);
		}

		// Objects are woken once all of them exist and their fields are wired.
		private static void Live(List<GameObject> made)
		{
			GameObject[] fresh = made.ToArray();
			made.Clear();
			foreach (GameObject go in fresh)
				go.live = !go.prefab;
			foreach (GameObject go in fresh)
				if (go.live && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (!go.destroyed)
							Wake(c);
		}

		internal static void Created(GameObject go)
		{
			scene.Add(go);
			if (loading)
				built.Add(go);
		}

		// Brings a behaviour in step with its object: Awake once, then OnEnable or OnDisable.
		internal static void Wake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.destroyed)
				return;
			if (!b.awoken)
			{
				b.awoken = true;
				Invoke(b, "Awake", null);
			}
			bool on = b.enabled && b.gameObject.activeInHierarchy && !b.destroyed;
			if (on != b.enabledSent)
			{
				b.enabledSent = on;
				Invoke(b, on ? "OnEnable" : "OnDisable", null);
			}
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				Wake(c);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					Activate(child.gameObject);
		}

		internal static Object Copy(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> made = new List<GameObject>();
			GameObject root = Clone(source, null, map, made);
			root.name = source.name + "(Clone)";
			if (position.HasValue)
			{
				root.transform.position = position.Value;
				root.transform.rotation = rotation;
			}
			// Every instance field, private ones too, is copied, where Unity's Instantiate copies
			// only serialized fields and leaves the rest at their defaults.
			foreach (KeyValuePair<Object, Object> pair in map)
				if (!(pair.Key is GameObject) && !(pair.Key is Transform))
					for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
						if (t != typeof(MonoBehaviour))
							foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
								f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			Live(made);
			return map[original];
		}

		private static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject copy = new GameObject(source.name);
			made.Add(copy);
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.SetParent(parent);
			foreach (Component c in source.components)
				if (!(c is Transform))
				{
					Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
					clone.gameObject = copy;
					copy.components.Add(clone);
					map[c] = clone;
				}
			foreach (Transform child in source.transform.children)
				Clone(child.gameObject, copy.transform, map, made);
			return copy;
		}

		// References inside the copied hierarchy point at the copy; each renderer gets its own material.
		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			// Unity's Instantiate keeps the original's material assets on the copy; here any
			// Material in a field is duplicated.
			if (value is Material)
				return new Material((Material)value);
			if (value is Object && map.TryGetValue((Object)value, out mapped))
				return mapped;
			Object[] array = value as Object[];
			// Only Object arrays are remapped: a List comes back as the same instance, shared by
			// original and copy, where Unity copies serialized lists and remaps their references.
			if (array == null)
				return value;
			Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
			for (int i = 0; i < array.Length; i++)
				copy.SetValue(Remap(array[i], map), i);
			return copy;
		}

		// After the call the object gets no message but OnDisable and OnDestroy.
		internal static void Destroy(Object obj)
		{
			// Takes effect within the call, OnDisable and OnDestroy included, where Unity's
			// Object.Destroy waits until after the current Update loop.
			if ((object)obj == null || obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				Bury(c);
				c.gameObject.components.Remove(c);
				return;
			}
			List<GameObject> all = new List<GameObject>();
			Gather(go, all);
			foreach (GameObject g in all)
				g.destroyed = true;
			foreach (GameObject g in all)
				foreach (Component c in g.components)
					Bury(c);
			go.transform.SetParent(null);
			foreach (GameObject g in all)
				scene.Remove(g);
		}

		private static void Gather(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform child in go.transform.children)
				Gather(child.gameObject, all);
		}

		private static void Bury(Component c)
		{
			c.destroyed = true;
			MonoBehaviour b = c as MonoBehaviour;
			// Compared as a plain reference: a destroyed object already equals null.
			if ((object)b == null)
				return;
			if (b.enabledSent)
			{
				b.enabledSent = false;
				Invoke(b, "OnDisable", null);
			}
			if (b.awoken)
				Invoke(b, "OnDestroy", null);
		}

		internal static void DestroyLater(Object obj, float t) { doomed.Add(new KeyValuePair<Object, float>(obj, time + t)); }

		// Components of a type on active objects in the scene, in the order they were made.
		internal static List<Component> Components(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (GameObject go in scene)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c) && !c.destroyed)
							found.Add(c);
			return found;
		}

		private static List<MonoBehaviour> Behaviours()
		{
			return Components(typeof(MonoBehaviour)).ConvertAll(c => (MonoBehaviour)c);
		}

		private static void Each(string method)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
					Invoke(b, method, null);
		}

		// A message by name to every behaviour of an active object, at any access level.
		internal static bool Message(GameObject go, string method, object value)
		{
			bool received = false;
			if (go.destroyed || go.prefab || !go.activeInHierarchy)
				return false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && !go.destroyed)
					received |= Invoke((MonoBehaviour)c, method, value);
			return received;
		}

		private static bool Invoke(MonoBehaviour b, string method, object value)
		{
			MethodInfo m;
			string key = b.GetType().FullName + "." + method;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (candidate.Name == method && candidate.GetParameters().Length <= 1)
							m = candidate;
				methods[key] = m;
			}
			if (m == null)
				return false;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				// A thrown exception leaves the whole frame here, keeping its stack trace; Unity
				// logs it and goes on with the next behaviour.
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			if (Advance(r))
				routines.Add(r);
			return new Coroutine();
		}

		// Runs a routine to its next yield: null waits a frame, WaitForEndOfFrame the end of this one,
		// WaitForSeconds that much scaled time.
		private static bool Advance(Routine r)
		{
			if (!r.steps.MoveNext())
				return false;
			object wait = r.steps.Current;
			// Any other yielded value waits one frame, a yielded Coroutine or WaitForFixedUpdate
			// included; in Unity these wait for that coroutine's end or the next fixed step.
			r.frame = wait is WaitForEndOfFrame ? frame : frame + 1;
			r.time = wait is WaitForSeconds ? time + ((WaitForSeconds)wait).seconds : 0f;
			return true;
		}

		private static void RunRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
					routines.Remove(r);
				else if (frame >= r.frame && time + epsilon >= r.time && !Advance(r))
					routines.Remove(r);
			}
		}

		// Trigger and collision messages for enabled colliders that start or stop overlapping, but
		// for pairs in one body's hierarchy or joined by a joint.
		private static void StepPhysics()
		{
			foreach (FixedJoint joint in Components(typeof(FixedJoint)))
				joint.Hold();
			// Unlike Unity, any two enabled colliders meet here with no Rigidbody needed, nothing
			// is pushed apart, and OnTriggerStay, OnCollisionStay and OnCollisionExit are never
			// sent.
			List<Component> colliders = Components(typeof(Collider)).FindAll(c => ((Collider)c).enabled);
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = (Collider)colliders[i], b = (Collider)colliders[j];
					if (Overlap(a, b) && !Joined(Body(a), Body(b)))
						now.Add(Tuple.Create(a, b));
				}
			foreach (Tuple<Collider, Collider> pair in contacts)
				if (!now.Contains(pair) && pair.Item1.enabled && pair.Item2.enabled && IsTrigger(pair))
					Touching(pair, "OnTriggerExit");
			foreach (Tuple<Collider, Collider> pair in now)
				if (!contacts.Contains(pair))
					Touching(pair, IsTrigger(pair) ? "OnTriggerEnter" : "OnCollisionEnter");
			contacts = now;
		}

		private static bool IsTrigger(Tuple<Collider, Collider> pair) { return pair.Item1.isTrigger || pair.Item2.isTrigger; }

		private static void Touching(Tuple<Collider, Collider> pair, string method)
		{
			bool collision = method == "OnCollisionEnter";
			// A new Collision is made for each message, not filled from the pair, where Unity's
			// carries the other collider, contacts and velocity.
			Message(pair.Item1.gameObject, method, collision ? new Collision() : (object)pair.Item2);
			Message(pair.Item2.gameObject, method, collision ? new Collision() : (object)pair.Item1);
		}

		private static bool Overlap(Collider a, Collider b)
		{
			Vector3 aMin, aMax, bMin, bMax;
			a.Bounds(out aMin, out aMax);
			b.Bounds(out bMin, out bMax);
			// Only axis-aligned bounds are compared, and touching faces do not count, where Unity
			// tests the colliders' real shapes.
			return aMax.x > bMin.x && bMax.x > aMin.x && aMax.y > bMin.y && bMax.y > aMin.y && aMax.z > bMin.z && bMax.z > aMin.z;
		}

		// The topmost object with a Rigidbody above the collider, or the collider's own object.
		private static GameObject Body(Collider c)
		{
			GameObject body = c.gameObject;
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody>() != null)
					body = t.gameObject;
			return body;
		}

		private static bool Joined(GameObject a, GameObject b)
		{
			if (a == b)
				return true;
			FixedJoint aJoint = a.GetComponent<FixedJoint>(), bJoint = b.GetComponent<FixedJoint>();
			return (aJoint != null && aJoint.connectedBody != null && aJoint.connectedBody.gameObject == b)
				|| (bJoint != null && bJoint.connectedBody != null && bJoint.connectedBody.gameObject == a);
		}

		// A release over the collider that the press went down on sends it OnMouseUpAsButton.
		private static void MouseEvents()
		{
			// OnMouseUpAsButton is the only mouse message; Unity also sends OnMouseDown,
			// OnMouseUp, OnMouseEnter and the like.
			if (Input.GetMouseButtonDown(0))
				pressed = ColliderUnder(Input.mousePosition);
			if (Input.GetMouseButtonUp(0))
			{
				Collider released = ColliderUnder(Input.mousePosition);
				if (pressed != null && released == pressed)
					Message(pressed.gameObject, "OnMouseUpAsButton", null);
				pressed = null;
			}
		}

		// The camera made last is in front.
		private static Collider ColliderUnder(Vector3 point)
		{
			List<Component> cameras = Components(typeof(Camera));
			for (int i = cameras.Count - 1; i >= 0; i--)
			{
				RaycastHit hit;
				if (Physics.Raycast(((Camera)cameras[i]).ScreenPointToRay(point), out hit, float.PositiveInfinity))
					return hit.collider;
			}
			return null;
		}
	}
}
