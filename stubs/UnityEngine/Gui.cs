// Stand-in for Unity's immediate-mode GUI (GUI, GUIStyle, GUIContent, Event), Texture, Camera,
// audio and JsonUtility. Nothing is rendered or heard: every GUI draw is recorded in Host.Draws,
// and a click the host asked for makes the first Button whose rect holds it return true.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyle
	{
		public int fontSize;
		public FontStyle fontStyle;
		public bool richText;
		public GUIStyleState normal = new GUIStyleState();
		// A plain estimate: each character 0.6 of the font size wide, a line 1.2 of it high.
		public Vector2 CalcSize(GUIContent content)
		{
			int size = fontSize > 0 ? fontSize : 13;
			int length = content.text == null ? 0 : content.text.Length;
			return new Vector2(length * size * 0.6f, size * 1.2f);
		}
	}

	public static class GUI
	{
		internal static Vector2? pendingClick;
		static Vector2? click;

		internal static void Reset() { pendingClick = null; click = null; }
		internal static void BeginPass() { click = pendingClick; pendingClick = null; }
		internal static void EndPass() { click = null; }

		static void Record(string kind, Rect rect, string text, Texture texture)
		{
			Host.Draws.Add(new GuiDraw { Kind = kind, Rect = rect, Text = text, Texture = texture == null ? null : texture.name, Owner = Host.drawing });
		}

		static bool Pressed(Rect rect, string text, Texture image)
		{
			Record("Button", rect, text, image);
			if (click.HasValue && rect.Contains(click.Value)) { click = null; return true; }
			return false;
		}

		public static bool Button(Rect position, string text) { return Pressed(position, text, null); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Pressed(position, null, image); }

		public static void Label(Rect position, string text) { Record("Label", position, text, null); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, null); }
		public static void Label(Rect position, Texture image) { Record("Label", position, null, image); }
		public static void Label(Rect position, Texture image, GUIStyle style) { Record("Label", position, null, image); }

		public static void DrawTexture(Rect position, Texture image) { Record("DrawTexture", position, null, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { Record("DrawTexture", position, null, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { Record("DrawTexture", position, null, image); }
	}

	// Unity calls OnGUI once for each GUI event (layout, repaint, input); the stand-in's one pass a
	// frame is the repaint.
	public enum EventType { Repaint }
	public class Event
	{
		public static Event current { get; } = new Event();
		public EventType type { get { return EventType.Repaint; } }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.LiveObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}

		float TanHalf { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		// Pixels from the bottom-left corner; z is the distance in front of the camera (negative behind).
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (Mathf.Abs(l.z) < 1e-6f) l.z = 1e-6f;
			float x = (l.x / (l.z * TanHalf * aspect) * 0.5f + 0.5f) * Screen.width;
			float y = (l.y / (l.z * TanHalf) * 0.5f + 0.5f) * Screen.height;
			return new Vector3(x, y, l.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = (position.x / Screen.width - 0.5f) * 2f * TanHalf * aspect;
			float y = (position.y / Screen.height - 0.5f) * 2f * TanHalf;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	// Silent: it keeps only what was asked of it.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
	}

	// Public fields of plain classes, as Unity's serializer; bad JSON throws ArgumentException.
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static string ToJson(object obj) { return ToJson(obj, false); }
		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions(options) { WriteIndented = prettyPrint });
		}
		public static T FromJson<T>(string json)
		{
			if (string.IsNullOrEmpty(json)) return default(T);
			try { return JsonSerializer.Deserialize<T>(json, options); }
			catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
		}
	}
}
