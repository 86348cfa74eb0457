// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI text fields, GUI skins and
// fonts, the Android bridge, and inspector attributes. Not Unity's code; written for this
// project's scripts. There is no Android device here: Java objects are never found.
using System;

namespace UnityEngine
{
	public class GUISkin : Object
	{
	}

	public class Font : Object
	{
	}

	public static class GUI
	{
		public static GUISkin skin;

		static string typed = "";

		/// <summary>Stand-in only: true when a text field was drawn in this frame's OnGUI.</summary>
		public static bool fieldOpen { get; private set; }

		/// <summary>Stand-in only: the host types text, which the next TextField call takes.</summary>
		public static void Type(string text) { typed += text; }

		internal static void BeginFrame() { fieldOpen = false; }

		internal static void Reset()
		{
			typed = "";
			fieldOpen = false;
			skin = null;
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			fieldOpen = true;
			text = (text ?? "") + typed;
			typed = "";
			return text.Length > maxLength ? text.Substring(0, maxLength) : text;
		}
	}

	/// <summary>A Java object; off the device every call does nothing and returns the default.</summary>
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args) { }

		public void Call(string methodName, params object[] args) { }

		public T Call<T>(string methodName, params object[] args) { return default(T); }

		public T GetStatic<T>(string fieldName) { return default(T); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
