// Stand-in for the Unity engine (not Unity's code): Time, Input, Debug, Screen, Random, Application and the attributes.
using System;
using System.Globalization;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Set by EngineStandIn.RunFrame.</summary>
		public static float deltaTime { get; internal set; }
		/// <summary>Sum of the deltaTimes since the last Reset.</summary>
		public static float time { get { return (float)EngineStandIn.time; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	/// <summary>Reports the pointer set by EngineStandIn.SetPointer, as seen at the start of the current frame.</summary>
	public static class Input
	{
		static bool now, before;
		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButton(int button) { return button == 0 && now; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && now && !before; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !now && before; }

		internal static void NextFrame(Vector3 position, bool pressed)
		{
			before = now;
			now = pressed;
			mousePosition = position;
		}
		internal static void Clear() { now = before = false; mousePosition = Vector3.zero; }
	}

	/// <summary>Writes to stderr.</summary>
	public static class Debug
	{
		static void Write(string prefix, object message)
		{
			Console.Error.WriteLine(prefix + message);
		}
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
	}

	/// <summary>1024x768.</summary>
	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		/// <summary>min inclusive, max exclusive (min when max &lt;= min).</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}

	public enum SystemLanguage { Chinese, English, French, Japanese, Korean, Spanish, ChineseSimplified, ChineseTraditional, Unknown }

	public static class Application
	{
		static SystemLanguage? languageOverride;

		/// <summary>From CultureInfo.CurrentUICulture unless the host set a value (Reset clears it).</summary>
		public static SystemLanguage systemLanguage
		{
			get { return languageOverride ?? FromCulture(CultureInfo.CurrentUICulture); }
			set { languageOverride = value; }
		}
		internal static void ClearOverride() { languageOverride = null; }

		static SystemLanguage FromCulture(CultureInfo culture)
		{
			string n = culture.Name.ToLowerInvariant();
			if (n == "zh" || n.StartsWith("zh-"))
				return n.Contains("hant") || n.EndsWith("-tw") || n.EndsWith("-hk") || n.EndsWith("-mo")
					? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
			switch (culture.TwoLetterISOLanguageName)
			{
				case "ja": return SystemLanguage.Japanese;
				case "es": return SystemLanguage.Spanish;
				case "fr": return SystemLanguage.French;
				case "ko": return SystemLanguage.Korean;
				default: return SystemLanguage.English;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
}
