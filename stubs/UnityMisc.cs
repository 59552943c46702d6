/*
 * Stand-in for the rest of the Unity engine surface the scripts call (UnityEngine: Debug,
 * PlayerPrefs, Resources, TextAsset, Renderer, Material, Texture, Texture2D, RenderSettings,
 * Animator, Animation, AudioSource, AudioClip, SerializeField). PlayerPrefs are kept in a file;
 * Resources.Load reads text files from a folder. Rendering, sound output and animation playback
 * only record what was asked (the clip playing, the parameters set, the texture on a material).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public static class Debug
	{
		/// <summary>When false, Log lines are not printed (errors always are).</summary>
		public static bool verbose;
		public static readonly List<string> errors = new List<string>();
		public static void Log(object m) { if (verbose) Console.WriteLine("[log] " + m); }
		public static void LogWarning(object m) { if (verbose) Console.WriteLine("[warn] " + m); }
		public static void LogError(object m) { errors.Add("" + m); Console.Error.WriteLine("[error] " + m); }
		public static void LogException(Exception e) { LogError(e); }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c, float d) { }
		public static void DrawRay(Vector3 a, Vector3 dir) { }
		public static void DrawRay(Vector3 a, Vector3 dir, Color c) { }
		public static void DrawRay(Vector3 a, Vector3 dir, Color c, float d) { }
	}

	/// <summary>Saved settings, kept as "key\ttype\tvalue" lines in the file PlayerPrefs.path names.</summary>
	public static class PlayerPrefs
	{
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						string[] f = line.Split(new[] { '\t' }, 3);
						if (f.Length < 3) continue;
						string v = f[2].Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
						values[f[0]] = f[1] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : f[1] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
					}
				return values;
			}
		}

		public static void SetInt(string key, int v) { Values[key] = v; }
		public static void SetFloat(string key, float v) { Values[key] = v; }
		public static void SetString(string key, string v) { Values[key] = v; }
		public static int GetInt(string key, int def = 0) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : def; }
		public static float GetFloat(string key, float def = 0) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : def; }
		public static string GetString(string key, string def = "") { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : def; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }
		public static void Save()
		{
			File.WriteAllLines(path, Values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" +
				Convert.ToString(kv.Value, CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t")));
		}
		/// <summary>Drops what is held in memory, so the next read comes from the file again.</summary>
		public static void Reload() { values = null; }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public readonly string text;
	}

	/// <summary>Loads assets from the folder Resources.root names: a path with a .txt file gives a TextAsset.</summary>
	public static class Resources
	{
		public static string root = Environment.GetEnvironmentVariable("RESOURCES_DIR") ?? "Resources";
		public static Object Load(string path)
		{
			string file = Path.Combine(root, path + ".txt");
			if (!File.Exists(file)) return null;
			return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public class Texture : Object
	{
		public int width, height, anisoLevel;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>Reads the size from a PNG header; other data keeps a 1×1 size. Nothing is decoded.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0) return false;
			if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
				height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			}
			return true;
		}
		public void Compress(bool highQuality) { }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string prop, Color c) { colors[prop] = c; }
		public Color GetColor(string prop) { Color c; return colors.TryGetValue(prop, out c) ? c : Color.white; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public struct AnimatorStateInfo
	{
		public int nameHash, fullPathHash;
		public float normalizedTime;
		public bool IsName(string n) { return Animator.StringToHash(n) == nameHash; }
	}

	/// <summary>
	/// Keeps the parameters the scripts set; no clip is played. A plain controller stands in for the
	/// players' animator asset: TackleType other than 0 is "Tackle"; ThrowBall held 0.3 s is
	/// "QBThrowEnd"; an upright player in a kick play (PlayType 3-5) reaches "KickBallEnd" for one
	/// tick 1 s after PlayActive; otherwise Speed above 0.1 is "Locomotion", else "Idle". Root
	/// motion sets the rigidbody's ground velocity: forward at half of Speed times speed (units a
	/// second) in Locomotion when not blocking, a lunge that slows by a tenth a tick in Tackle,
	/// still otherwise.
	/// </summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
		readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
		public float speed = 1f;
		public int currentState;
		float activeFor, throwFor;
		static readonly int Tackle = StringToHash("Base Layer.Tackle"), ThrowEnd = StringToHash("Base Layer.QBThrowEnd"),
			KickEnd = StringToHash("Base Layer.KickBallEnd"), Locomotion = StringToHash("Base Layer.Locomotion"), Idle = StringToHash("Base Layer.Idle");

		internal void Step(float dt)
		{
			activeFor = GetBool("PlayActive") ? activeFor + dt : 0f;
			throwFor = GetBool("ThrowBall") ? throwFor + dt : 0f;
			int kind = GetInteger("PlayType");
			if (GetInteger("TackleType") != 0) currentState = Tackle;
			else if (throwFor >= 0.3f) currentState = ThrowEnd;
			else if (kind >= 3 && kind <= 5 && GetInteger("Stance") == 0 && activeFor >= 1f && activeFor < 1f + dt) currentState = KickEnd;
			else currentState = GetFloat("Speed") > 0.1f ? Locomotion : Idle;
			Rigidbody body = GetComponent<Rigidbody>();
			if (body == null || body.isKinematic) return;
			Vector3 move = currentState == Locomotion && !GetBool("IsBlocking") ? transform.forward * (GetFloat("Speed") * speed * 0.5f) : Vector3.zero;
			if (currentState == Tackle) move = body.velocity * 0.9f;
			body.velocity = new Vector3(move.x, body.velocity.y, move.z);
		}

		public static int StringToHash(string name)
		{
			unchecked
			{
				int h = (int)2166136261;
				foreach (char c in name) h = (h ^ c) * 16777619;
				return h;
			}
		}
		public void SetFloat(int id, float v) { parameters[id] = v; }
		public void SetFloat(string n, float v) { SetFloat(StringToHash(n), v); }
		/// <summary>Moves the value toward v by the share of dampTime that deltaTime covers.</summary>
		public void SetFloat(int id, float v, float dampTime, float deltaTime)
		{
			float cur = GetFloat(id);
			SetFloat(id, dampTime <= deltaTime ? v : cur + (v - cur) * deltaTime / dampTime);
		}
		public void SetBool(int id, bool v) { parameters[id] = v; }
		public void SetBool(string n, bool v) { SetBool(StringToHash(n), v); }
		public void SetInteger(int id, int v) { parameters[id] = v; }
		public void SetInteger(string n, int v) { SetInteger(StringToHash(n), v); }
		public void SetTrigger(string n) { parameters[StringToHash(n)] = true; }
		public float GetFloat(int id) { object v; return parameters.TryGetValue(id, out v) && v is float ? (float)v : 0f; }
		public float GetFloat(string n) { return GetFloat(StringToHash(n)); }
		public bool GetBool(int id) { object v; return parameters.TryGetValue(id, out v) && v is bool && (bool)v; }
		public bool GetBool(string n) { return GetBool(StringToHash(n)); }
		public int GetInteger(int id) { object v; return parameters.TryGetValue(id, out v) && v is int ? (int)v : 0; }
		public int GetInteger(string n) { return GetInteger(StringToHash(n)); }
		public void SetLayerWeight(int layer, float w) { layerWeights[layer] = w; }
		public float GetLayerWeight(int layer) { float w; return layerWeights.TryGetValue(layer, out w) ? w : 0f; }
		public void Play(int stateHash) { currentState = stateHash; }
		public void Play(string state) { currentState = StringToHash(state); }
		public void Play(int stateHash, int layer, float t) { currentState = stateHash; }
		public void CrossFade(string state, float t) { Play(state); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			return new AnimatorStateInfo { nameHash = currentState, fullPathHash = currentState };
		}
	}

	/// <summary>Legacy animation: records which clip is playing until Stop.</summary>
	public class Animation : Behaviour
	{
		public string clip = "";
		string playing;
		public bool Play() { playing = clip; return true; }
		public bool Play(string name) { playing = name; return true; }
		public void Stop() { playing = null; }
		public bool IsPlaying(string name) { return playing == name; }
		public bool isPlaying { get { return playing != null; } }
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	/// <summary>Records the clip asked for; a clip counts as playing for its length in game time.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, time;
		public bool mute, loop, playOnAwake = true;
		float playingUntil = -1;
		public static readonly List<string> played = new List<string>();
		public bool isPlaying { get { return playingUntil >= 0 && (loop || Time.time < playingUntil); } }
		public void Play()
		{
			if (clip == null) return;
			playingUntil = Time.time + clip.length;
			Record(clip);
		}
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		public void PlayOneShot(AudioClip c, float vol) { if (c != null) Record(c); }
		public void Stop() { playingUntil = -1; }
		public void Pause() { playingUntil = -1; }
		void Record(AudioClip c)
		{
			played.Add(c.name);
			if (played.Count > 200) played.RemoveAt(0);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
		public static bool pause;
	}
}
