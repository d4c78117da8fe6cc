// Stand-in for the Unity engine (UnityEngine): only the members the game's scripts call, doing for them what
// Unity does, plus the host's part (Host, AddComponent, GetComponents, Resources.assets) for the start and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { Escape }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum RuntimePlatform { Android, IPhonePlayer, WP8Player }
	public enum SystemLanguage { English, Russian, Ukrainian, Belarusian }
	public enum TextAnchor { UpperLeft, UpperCenter }

	public class Object
	{
		public string name;

		/// <summary>
		/// Only a GameObject can be cloned here; Unity also accepts a component, clones its whole
		/// object and returns the matching component of the clone.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject clone = ((GameObject)original).Clone(null);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		/// <summary>
		/// Here the object goes at once, and a component passed in fails the cast; Unity delays
		/// destruction to the end of the frame and, given a component, removes just that component.
		/// </summary>
		public static void Destroy (Object obj)
		{
			GameObject gameObject = (GameObject)obj;
			gameObject.destroyed = true;
			Host.objects.Remove(gameObject);
			foreach (Transform child in gameObject.transform.children)
				Destroy(child.gameObject);
		}

		/// <summary>
		/// Only a component is accepted here, while Unity also takes a GameObject directly.
		/// </summary>
		public static void DontDestroyOnLoad (Object target)
		{
			((Component)target).gameObject.kept = true;
		}

		public static T FindObjectOfType<T> () where T : Component
		{
			return Host.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal bool kept, destroyed;
		List<Component> components = new List<Component>();
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only the flag changes; Unity also sends OnEnable or OnDisable to the object's
		/// behaviours.
		/// </summary>
		public void SetActive (bool value)
		{
			active = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T>().ToArray();
		}

		public T GetComponent<T> () where T : Component
		{
			return GetComponents<T>().FirstOrDefault();
		}

		/// <summary>
		/// Inactive children are searched too; Unity's overload without arguments skips inactive
		/// objects.
		/// </summary>
		public T GetComponentInChildren<T> () where T : Component
		{
			return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
				received |= Host.Send(component, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// An undefined tag just gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag (string tag)
		{
			return Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return FindWithTag(tag);
		}

		internal GameObject Clone (Transform parent)
		{
			GameObject clone = new GameObject(name);
			clone.tag = tag;
			clone.active = active;
			if (parent != null)
				clone.transform.parent = parent;
			foreach (Component component in components.Where(c => !(c is Transform)))
				clone.components.Add(component.Copy(clone));
			foreach (Transform child in transform.children)
				child.gameObject.Clone(clone.transform);
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, value, options);
		}

		internal Component Copy (GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			if (copy is MonoBehaviour behaviour)
				behaviour.started = false;
			return copy;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform parent
		{
			get { return parentTransform; }
			// A null parent throws here and the old parent keeps the child in its list; Unity
			// accepts null to move the object to the root and detaches it from its former parent.
			set { parentTransform = value; value.children.Add(this); }
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine (string methodName, object value = null)
		{
			Routine routine = new Routine { owner = this, name = methodName };
			routine.body = (IEnumerator)Host.Call(this, Host.Method(this, methodName), value);
			Host.routines.Add(routine);
			routine.Next();
		}

		public void StopCoroutine (string methodName)
		{
			foreach (Routine routine in Host.routines.Where(r => r.owner == this && r.name == methodName))
				routine.stopped = true;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Camera : Behaviour
	{
		public static Camera main { get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); } }
	}

	public class AudioClip : Object { }
	public class Texture : Object { }
	public class Sprite : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		/// <summary>
		/// Only the clip's name is printed and no sound plays; a null clip throws here, while Unity
		/// just plays nothing.
		/// </summary>
		public void Play ()
		{
			Console.WriteLine("Music: " + clip.name);
		}
	}

	public class Material : Object
	{
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public void SetTexture (string propertyName, Texture texture)
		{
			textures[propertyName] = texture;
		}

		public Texture GetTexture (string propertyName)
		{
			textures.TryGetValue(propertyName, out Texture texture);
			return texture;
		}
	}

	public class MeshRenderer : Component
	{
		Material ownMaterial;

		public Material material { get { return ownMaterial ??= new Material(); } }
	}

	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField (string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public void AddField (string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}
	}

	// Posts the form at once over real HTTP; a refused connection or an HTTP error sets error
	public class WWW
	{
		static HttpClient client = new HttpClient();
		public string text, error;
		public bool isDone = true;

		/// <summary>
		/// The request blocks the constructor, so isDone is already true when a coroutine yields
		/// it; Unity's WWW downloads in the background and isDone turns true later.
		/// </summary>
		public WWW (string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage response = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
				text = response.Content.ReadAsStringAsync().Result;
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (AggregateException e)
			{
				error = e.InnerException.Message;
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 forward = new Vector3(0, 0, 1);

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static float Dot (Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity = new Quaternion(0, 0, 0, 1);

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		// Unity's order: z, then x, then y
		public static Quaternion Euler (float x, float y, float z)
		{
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}

		static Quaternion Axis (float x, float y, float z, float degrees)
		{
			float half = degrees * (float)Math.PI / 360, sin = (float)Math.Sin(half);
			return new Quaternion(x * sin, y * sin, z * sin, (float)Math.Cos(half));
		}

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			Quaternion q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			float length = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Quaternion p = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(p.x, p.y, p.z);
		}
	}

	public static class Mathf
	{
		public static float Pow (float f, float p) { return (float)Math.Pow(f, p); }
		public static float Round (float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
		public static int FloorToInt (float f) { return (int)Math.Floor(f); }
		public static float Clamp (float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range (int min, int max) { return random.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, timeSinceLevelLoad;
		internal static float time;
	}

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key) { return Host.keys.Contains(key); }
	}

	public static class QualitySettings
	{
		static int level;

		public static void SetQualityLevel (int index, bool applyExpensiveChanges) { level = index; }
		public static int GetQualityLevel () { return level; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Resources
	{
		public static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load (string path)
		{
			assets.TryGetValue(path, out Object asset);
			return asset;
		}

		public static T Load<T> (string path) where T : Object
		{
			return Load(path) as T;
		}
	}

	// Kept in the file PlayerPrefs.txt, in the folder that CARMANIA_PREFS names (else the user's local data)
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;

		static string folder { get { return Environment.GetEnvironmentVariable("CARMANIA_PREFS") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CarMania"); } }
		static string file { get { return Path.Combine(folder, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Prefs ()
		{
			if (prefs == null)
				prefs = File.Exists(file) ? File.ReadLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
			return prefs;
		}

		public static void SetString (string key, string value)
		{
			Prefs()[key] = value;
			Directory.CreateDirectory(folder);
			File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
		}

		public static string GetString (string key)
		{
			Prefs().TryGetValue(key, out string value);
			return value ?? "";
		}

		public static void SetInt (string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static void DeleteAll ()
		{
			prefs = new Dictionary<string, string>();
			if (File.Exists(file))
				File.Delete(file);
		}
	}

	public static class Application
	{
		/// <summary>
		/// Fixed at Android unless set from outside, whereas Unity reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int loadedLevel;
		public static string openedURL;
		public static bool quit;

		public static SystemLanguage systemLanguage
		{
			get
			{
				// Only three languages are recognised and every other culture reads as English;
				// Unity reports the system language itself.
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "ru": return SystemLanguage.Russian;
					case "uk": return SystemLanguage.Ukrainian;
					case "be": return SystemLanguage.Belarusian;
					default: return SystemLanguage.English;
				}
			}
		}

		public static AsyncOperation LoadLevelAsync (string name)
		{
			return LoadLevelAsync(Host.scenes.IndexOf(name));
		}

		public static AsyncOperation LoadLevelAsync (int index)
		{
			Host.loadingLevel = index;
			return Host.loading = new AsyncOperation();
		}

		public static void OpenURL (string url)
		{
			openedURL = url;
			Console.WriteLine("OpenURL " + url);
		}

		/// <summary>
		/// Only a flag is set and the process keeps running, while Unity closes the player.
		/// </summary>
		public static void Quit ()
		{
			quit = true;
			Console.WriteLine("Application.Quit");
		}
	}

	class Routine
	{
		public MonoBehaviour owner;
		public string name;
		public IEnumerator body;
		public bool stopped;
		object wait;
		float until;

		public void Resume ()
		{
			if (stopped || owner.gameObject.destroyed)
				Host.routines.Remove(this);
			else if (!(wait is WaitForSeconds && Time.time < until || wait is AsyncOperation load && !load.isDone || wait is WWW www && !www.isDone))
				Next();
		}

		public void Next ()
		{
			if (!body.MoveNext() || stopped)
				Host.routines.Remove(this);
			wait = body.Current;
			if (wait is WaitForSeconds seconds)
				until = Time.time + seconds.seconds;
		}
	}

	// The host's part of the engine: the build's scenes, the frame and the key presses
	public static class Host
	{
		public const float step = 1f / 64;
		public static List<string> scenes = new List<string>();
		public static Action<int> build;
		public static List<GameObject> objects = new List<GameObject>();
		public static List<KeyCode> keys = new List<KeyCode>();
		internal static List<Routine> routines = new List<Routine>();
		internal static AsyncOperation loading;
		internal static int loadingLevel;

		// A new game: an empty world, then scene 0, which is not announced with OnLevelWasLoaded
		public static void Start ()
		{
			objects.Clear();
			routines.Clear();
			keys.Clear();
			loading = null;
			Time.time = 0;
			Time.timeScale = 1;
			Application.quit = false;
			Application.openedURL = null;
			Load(0, false);
		}

		static void Load (int level, bool announce)
		{
			foreach (GameObject gameObject in objects.Where(o => !o.kept && o.transform.parent == null).ToArray())
				Object.Destroy(gameObject);
			Application.loadedLevel = level;
			Time.timeSinceLevelLoad = 0;
			build(level);
			if (announce)
				foreach (MonoBehaviour behaviour in Behaviours())
					Send(behaviour, "OnLevelWasLoaded", level);
		}

		public static void Frame ()
		{
			Time.deltaTime = step * Time.timeScale;
			if (loading != null && loading.progress < 0.9f)
				loading.progress = 0.9f;
			else if (loading != null)
			{
				AsyncOperation done = loading;
				loading = null;
				Load(loadingLevel, true);
				done.progress = 1;
				done.isDone = true;
			}
			// Of the engine's messages, only Start and Update are sent; Unity also sends Awake,
			// OnEnable, LateUpdate and others.
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started && !b.gameObject.destroyed))
			{
				behaviour.started = true;
				Send(behaviour, "Start", null);
			}
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.gameObject.destroyed))
				Send(behaviour, "Update", null);
			foreach (Routine routine in routines.ToArray())
				routine.Resume();
			keys.Clear();
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
		}

		static List<MonoBehaviour> Behaviours ()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		internal static MethodInfo Method (object target, string methodName)
		{
			return target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		// Calls the method with the value where it has a parameter, an int turned to a float as Unity does
		public static object Call (object target, MethodInfo method, object value)
		{
			ParameterInfo[] parameters = method.GetParameters();
			object[] arguments = parameters.Length == 0 ? null : new[] { value is IConvertible ? Convert.ChangeType(value, parameters[0].ParameterType) : value };
			return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
		}

		internal static bool Send (object target, string methodName, object value)
		{
			MethodInfo method = Method(target, methodName);
			if (method != null)
				Call(target, method, value);
			return method != null;
		}
	}
}
