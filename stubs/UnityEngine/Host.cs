// Stand-in for the Unity player loop. Host is the small API a host program uses in Unity's place:
// register scenes, run a frame, make a prefab, reset. The rest is the loop's own machinery.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static bool building, makingPrefab;
		internal static int pendingLevel = -1;
		internal static bool pendingAdditive;

		/// <summary>Registers a scene builder; its build index is the order of registration.</summary>
		public static void RegisterScene(string name, Action build)
		{
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		/// <summary>A GameObject outside the scene: not found, not updated, not awoken; Instantiate clones it in.</summary>
		public static GameObject MakePrefab(string name)
		{
			makingPrefab = true;
			try { return new GameObject(name); }
			finally { makingPrefab = false; }
		}

		/// <summary>Forgets every object, scene, setting and input, as a fresh player would start.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList())
			{
				Remove(g);
			}
			destroyQueue.Clear();
			scenes.Clear();
			building = makingPrefab = false;
			pendingLevel = -1;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Physics.Reset();
			GUI.drawn.Clear();
			GUI.color = Color.white;
			Gizmos.drawn.Clear();
			AudioListener.volume = 1;
			Application.isEditor = false;
			Application.isPlaying = true;
			Application.loadedLevel = -1;
			Application.loadedLevelName = string.Empty;
			// A fixed seed makes every run repeat, whereas Unity seeds its generator afresh at
			// startup.
			Random.rng = new System.Random(1);
		}

		/// <summary>Runs one frame of deltaTime seconds (scaled by Time.timeScale).</summary>
		public static void Frame(float deltaTime)
		{
			Input.NextFrame();
			Time.Advance(deltaTime);
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken))
			{
				Awake(b);
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started && b.enabled))
			{
				b.started = true;
				Call(b, "Start", null);
			}
			if (Time.timeScale > 0)
			{
				// FixedUpdate runs once per frame here and not at all while timeScale is 0; Unity
				// runs it on its own fixed timestep, zero or more times per frame.
				Send("FixedUpdate");
				Physics.SendTriggers();
			}
			Send("Update");
			StepCoroutines(false);
			Send("LateUpdate");
			GUI.drawn.Clear();
			GUI.color = Color.white;
			Send("OnGUI");
			if (Application.isEditor)
			{
				Gizmos.drawn.Clear();
				Send("OnDrawGizmos");
			}
			StepCoroutines(true);
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToList())
			{
				if (d.Value <= Time.time)
				{
					destroyQueue.Remove(d);
					Remove(d.Key);
				}
			}
			if (pendingLevel >= 0)
			{
				Load(pendingLevel, pendingAdditive);
			}
		}

		internal static int SceneIndex(string name)
		{
			int i = scenes.FindIndex(s => s.Key == name);
			if (i < 0)
			{
				throw new ArgumentException("No scene registered as " + name);
			}
			return i;
		}

		static void Load(int index, bool additive)
		{
			pendingLevel = -1;
			if (!additive)
			{
				foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep && !g.prefab).ToList())
				{
					Remove(g);
				}
				Application.loadedLevel = index;
				Application.loadedLevelName = scenes[index].Key;
				Time.timeSinceLevelLoad = 0;
			}
			int first = objects.Count;
			building = true;
			try { scenes[index].Value(); }
			finally { building = false; }
			AwakeAll(objects.Skip(first).ToList());
		}

		/// <summary>Awakes the behaviours of those objects that stand active in the scene.</summary>
		static void AwakeAll(IEnumerable<GameObject> gameObjects)
		{
			foreach (GameObject g in gameObjects.Where(g => g.inScene && g.activeInHierarchy))
			{
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				{
					Awake(b);
				}
			}
		}

		static void Remove(Object o)
		{
			GameObject g = o as GameObject;
			if (g == null)
			{
				Component c = (Component)o;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform t in g.transform.SelfAndDescendants().ToList())
			{
				t.gameObject.destroyed = true;
				foreach (Component c in t.gameObject.components)
				{
					c.destroyed = true;
				}
				objects.Remove(t.gameObject);
			}
			if (g.transform.parent != null)
			{
				g.transform.parent.children.Remove(g.transform);
			}
		}

		internal static IEnumerable<GameObject> Live()
		{
			return objects.Where(g => g.inScene && g.activeInHierarchy).ToList();
		}

		static List<MonoBehaviour> Behaviours()
		{
			return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.enabled && b.started && !b.destroyed && b.gameObject.activeInHierarchy)
				{
					Call(b, message, null);
				}
			}
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				foreach (Coroutine c in b.coroutines.ToList())
				{
					bool ready = endOfFrame ? c.waiting is WaitForEndOfFrame
						: !(c.waiting is WaitForEndOfFrame) && (!(c.waiting is WaitForSeconds) || Time.time >= c.resumeAt);
					if (ready && !b.destroyed)
					{
						c.Step();
					}
				}
				b.coroutines.RemoveAll(c => c.done);
			}
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", null);
			}
		}

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
				{
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				}
				methods[key] = m;
			}
			return m;
		}

		/// <summary>Calls the method of that name, whatever its access, passing value when it takes one parameter.</summary>
		internal static void Call(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null)
			{
				return;
			}
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
				if (result is IEnumerator)
				{
					Coroutine c = new Coroutine { routine = (IEnumerator)result };
					b.coroutines.Add(c);
					c.Step();
				}
			}
			catch (TargetInvocationException e)
			{
				// An exception from a script is rethrown here and ends the frame, whereas Unity
				// logs it and goes on with the other behaviours.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal static GameObject Clone(GameObject src, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CloneTree(src, null, map);
			copy.name = src.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Func<object, object> remap = v =>
			{
				object mapped;
				if (v != null && map.TryGetValue(v, out mapped))
				{
					return mapped;
				}
				if (v is Array && !(v is Object))
				{
					return ((Array)v).Clone();
				}
				IList list = v as IList;
				if (list != null && v.GetType().IsGenericType)
				{
					return Activator.CreateInstance(v.GetType(), list);
				}
				return v;
			};
			foreach (KeyValuePair<object, object> pair in map.ToList())
			{
				Component from = pair.Key as Component;
				if (from != null)
				{
					from.CopyTo((Component)pair.Value, remap);
				}
			}
			if (!building)
			{
				AwakeAll(copy.transform.SelfAndDescendants().Select(t => t.gameObject).ToList());
			}
			return copy;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy;
			bool wasBuilding = building;
			building = true;
			try
			{
				copy = new GameObject(src.name);
				copy.tag = src.tag;
				copy.layer = src.layer;
				copy.activeSelf = src.activeSelf;
				map[src] = copy;
				map[src.transform] = copy.transform;
				foreach (Component c in src.components.Skip(1).Where(c => !c.destroyed))
				{
					Component cc = (Component)Activator.CreateInstance(c.GetType());
					copy.Attach(cc);
					map[c] = cc;
				}
			}
			finally { building = wasBuilding; }
			if (parent != null)
			{
				copy.transform.parent = parent;
			}
			copy.transform.localPosition = src.transform.localPosition;
			copy.transform.localRotation = src.transform.localRotation;
			copy.transform.localScale = src.transform.localScale;
			foreach (Transform child in src.transform.children.Where(c => !c.destroyed).ToList())
			{
				CloneTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}
	}
}
