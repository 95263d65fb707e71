// Stand-in for the Unity engine (UnityEngine): one scene of GameObjects and the engine services
// that the game calls, so that the game's own code runs outside Unity. Not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// A deep copy of the object, its children and their components, added as a new root.
		/// </summary>
		public static Object Instantiate (Object original)
		{
			GameObject copy = ((GameObject)original).copy (null);
			copy.name += "(Clone)";
			return copy;
		}

		/// <summary>
		/// Removes the object from the scene.
		/// </summary>
		public static void Destroy (Object obj)
		{
			((GameObject)obj).transform.parent = null;
			GameObject.roots.Remove ((GameObject)obj);
		}

		/// <summary>
		/// The active components of the type, in scene order.
		/// </summary>
		public static Object[] FindObjectsOfType (Type type)
		{
			return GameObject.roots.ToList ().SelectMany (r => r.GetComponentsInChildren<Component> ())
				.Where (c => type.IsInstanceOfType (c)).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public string name { get { return gameObject.name; } }

		internal Component clone (GameObject owner)
		{
			Component ret = (Component)MemberwiseClone ();
			ret.gameObject = owner;
			return ret;
		}
	}

	public class Transform : Component
	{
		private Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.gameObject.children.Remove (gameObject);
				} else {
					GameObject.roots.Remove (gameObject);
				}
				parentTransform = value;
				if (value != null) {
					value.gameObject.children.Add (gameObject);
				} else {
					GameObject.roots.Add (gameObject);
				}
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Runs the coroutine to its end at once.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			while (routine.MoveNext ()) {
			}
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> roots = new List<GameObject> ();

		public string name;

		public bool active = true;

		public Transform transform { get; private set; }

		internal List<GameObject> children = new List<GameObject> ();

		private List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			roots.Add (this);
		}

		/// <summary>
		/// The active object at the path: "a/b" is b, a child of a; a leading "/" starts at a root.
		/// </summary>
		public static GameObject Find (string name)
		{
			string[] path = name.TrimStart ('/').Split ('/');
			foreach (GameObject one in all ()) {
				GameObject o = one;
				int i = path.Length - 1;
				while (o != null && i >= 0 && o.name == path [i]) {
					o = o.parent ();
					i--;
				}
				if (i < 0 && (!name.StartsWith ("/") || o == null)) {
					return one;
				}
			}
			return null;
		}

		/// <summary>
		/// Every active object, depth first.
		/// </summary>
		private static IEnumerable<GameObject> all ()
		{
			return roots.ToList ().SelectMany (r => r.activeTree ());
		}

		private IEnumerable<GameObject> activeTree ()
		{
			return active ? children.SelectMany (c => c.activeTree ()).Prepend (this) : Enumerable.Empty<GameObject> ();
		}

		private GameObject parent ()
		{
			return transform.parent == null ? null : transform.parent.gameObject;
		}

		public void SetActiveRecursively (bool state)
		{
			active = state;
			foreach (GameObject c in children) {
				c.SetActiveRecursively (state);
			}
		}

		public T GetComponent<T> () where T : class
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInChildren<T> () where T : class
		{
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// The components of this object and its children, active ones only.
		/// </summary>
		public T[] GetComponentsInChildren<T> () where T : class
		{
			return activeTree ().SelectMany (o => o.components.OfType<T> ()).ToArray ();
		}

		public Component AddComponent (Type type)
		{
			Component ret = (Component)Activator.CreateInstance (type);
			ret.gameObject = this;
			components.Add (ret);
			return ret;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		/// <summary>
		/// Calls the parameterless method of that name on every component of this object.
		/// </summary>
		public void SendMessage (string methodName)
		{
			foreach (Component c in components.ToList ()) {
				MethodInfo m = c.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (m != null) {
					m.Invoke (c, null);
				}
			}
		}

		internal GameObject copy (Transform parent)
		{
			GameObject ret = new GameObject (name) { active = active };
			ret.transform.parent = parent;
			foreach (Component c in components.Skip (1)) {
				ret.components.Add (c.clone (ret));
			}
			foreach (GameObject c in children) {
				c.copy (ret.transform);
			}
			return ret;
		}
	}

	public static class Input
	{
		/// <summary>
		/// Set by the host for each frame.
		/// </summary>
		public static bool mouseDown, mouseUp;

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonUp (int button)
		{
			return button == 0 && mouseUp;
		}
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android
	}

	public static class Application
	{
		public static RuntimePlatform platform {
			get { return Enum.Parse<RuntimePlatform> (Environment.GetEnvironmentVariable ("UNITY_PLATFORM") ?? "LinuxPlayer"); }
		}

		public static string persistentDataPath {
			get { return Path.Combine (AppContext.BaseDirectory, "persistent"); }
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine (url);
		}
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>> ();

		public void AddField (string fieldName, string value)
		{
			fields.Add (new KeyValuePair<string, string> (fieldName, value));
		}
	}

	/// <summary>
	/// An HTTP request, finished when constructed: a GET, or a POST of the form.
	/// </summary>
	public class WWW : IDisposable
	{
		public string text;

		public string error;

		public WWW (string url) : this (url, null)
		{
		}

		public WWW (string url, WWWForm form)
		{
			using (HttpClient client = new HttpClient ()) {
				try {
					HttpResponseMessage res = form == null ? client.GetAsync (url).Result
						: client.PostAsync (url, new FormUrlEncodedContent (form.fields)).Result;
					text = res.Content.ReadAsStringAsync ().Result;
					if (!res.IsSuccessStatusCode) {
						error = (int)res.StatusCode + " " + res.ReasonPhrase;
					}
				} catch (AggregateException e) {
					error = e.InnerException.Message;
				}
			}
		}

		public void Dispose ()
		{
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.Error.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.Error.WriteLine ("Error: " + message);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = 1f;
		}

		public static Color red { get { return new Color (1f, 0f, 0f); } }

		public static Color green { get { return new Color (0f, 1f, 0f); } }

		public static Color cyan { get { return new Color (0f, 1f, 1f); } }

		public override string ToString ()
		{
			return string.Format ("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>
		/// The text asset Resources/path.txt beside the program, or null.
		/// </summary>
		public static Object Load (string path)
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists (file) ? new TextAsset { text = File.ReadAllText (file) } : null;
		}
	}
}
