// Stand-in for the Unity engine's renderer, sound, GUI and device pieces (UnityEngine), kept
// plain: they keep what is set on them and draw nothing. Texture2D encodes its (blank) pixels with
// StbImageWriteSharp; AndroidJavaClass and AndroidJavaObject stand in for the Android device and
// write one line for each activity started.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class Material : Object
	{
		public Material(string name) { this.name = name; }
		public Vector2 mainTextureScale { get; set; }
	}

	public class Texture2D : Object
	{
		readonly int _width, _height;
		public Texture2D(int width, int height) { _width = width; _height = height; }

		/// <summary>Nothing is rendered, so the screen read is blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			using (MemoryStream png = new MemoryStream())
			{
				new ImageWriter().WritePng(new byte[_width * _height * 4], _width, _height, ColorComponents.RedGreenBlueAlpha, png);
				return png.ToArray();
			}
		}
	}

	public class Renderer : Component { public Material material { get; set; } }
	public class SpriteRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		readonly Vector3[] _positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { _positions[index] = position; }
		public Vector3 GetPosition(int index) { return _positions[index]; }
	}

	public enum FontStyle { Normal, Bold }

	public class TextMesh : Component
	{
		public string text { get; set; }
		public Color color { get; set; }
		public FontStyle fontStyle { get; set; }
		public int fontSize { get; set; }
	}

	public class Animator : Behaviour
	{
		public string lastTrigger { get; private set; }
		public void SetTrigger(string name) { lastTrigger = name; }
	}

	public class ParticleSystem : Component { }
	public class Collider : Component { }

	public class Camera : Behaviour
	{
		public static Camera main { get { return FindObjectOfType<Camera>(); } }
		/// <summary>
		/// Returns the point unchanged; Unity's Camera maps screen coordinates to world space
		/// through its projection.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public struct Ray { }
	public struct RaycastHit { }

	public enum TextAnchor { UpperLeft }
	public class GUIStyleState { public Color textColor; }

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		/// <summary>The labels drawn in the last frame.</summary>
		public static readonly List<string> labels = new List<string>();
		public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
	}

	public enum TouchScreenKeyboardType { Default }

	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure)
		{
			// Every argument is ignored and no keyboard is shown; Unity opens the device keyboard
			// with the given text and options.
			return new TouchScreenKeyboard();
		}
	}

	/// <summary>An object on the device: it keeps what is set on it.</summary>
	public class AndroidJavaObject
	{
		static readonly Dictionary<string, object> _statics = new Dictionary<string, object>
		{
			{ "ACTION_SEND", "android.intent.action.SEND" },
			{ "EXTRA_STREAM", "android.intent.extra.STREAM" },
			{ "EXTRA_TEXT", "android.intent.extra.TEXT" },
			{ "EXTRA_SUBJECT", "android.intent.extra.SUBJECT" },
		};
		readonly string _className;
		readonly object[] _args;
		readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		public AndroidJavaObject(string className, params object[] args) { _className = className; _args = args; }

		public T GetStatic<T>(string fieldName)
		{
			if (fieldName == "currentActivity") return (T)(object)new AndroidJavaObject("android.app.Activity");
			return (T)_statics[fieldName];
		}

		/// <summary>
		/// The method name is ignored: any static call gives a new object of this class holding the
		/// arguments, whereas Unity calls the named Java method.
		/// </summary>
		public T CallStatic<T>(string methodName, params object[] args) { return (T)(object)new AndroidJavaObject(_className, args); }

		/// <summary>A setter or putExtra keeps its value and returns the object, as a builder does.</summary>
		public T Call<T>(string methodName, params object[] args)
		{
			if (methodName == "putExtra") _values[(string)args[0]] = args[1];
			else _values[methodName.StartsWith("set") ? methodName.Substring(3) : methodName] = args[0];
			return (T)(object)this;
		}

		public void Call(string methodName, params object[] args)
		{
			// Only startActivity does anything, printing the intent's action, type and extras;
			// other void calls are dropped, whereas Unity calls them on the Java object.
			if (methodName != "startActivity") return;
			AndroidJavaObject intent = (AndroidJavaObject)args[0];
			Console.WriteLine("startActivity: action={0} type={1} {2}", intent.Value("Action"), intent.Value("Type"),
				string.Join(" ", intent._values.Where(v => v.Key.Contains("extra")).Select(v => v.Key + "=" + v.Value)));
		}

		object Value(string key) { return _values.TryGetValue(key, out object v) ? v : null; }
		public override string ToString() { return _args.Length > 0 ? string.Join(",", _args) : _className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	/// <summary>The active social platform; the Google Play Games stand-in makes itself active.</summary>
	public static class Social
	{
		public static SocialPlatforms.ISocialPlatform Active { get; set; }
		public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
		void Authenticate(Action<bool, string> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
