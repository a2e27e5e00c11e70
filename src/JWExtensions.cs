using System;
using UnityEngine;

/// <summary>
/// Cocoa-style helpers on strings and objects used across the scripts.
/// </summary>
public static class JWExtensions {

	private static System.Random random = new System.Random();

	public static NSMutableArray componentsSeparatedByString(this string str, string separator) {
		NSMutableArray re = NSMutableArray.alloc().init();
		foreach (string part in str.Split(new string[]{ separator }, StringSplitOptions.None)) {
			re.addObject(part);
		}
		return re;
	}

	public static bool isEqualToString(this string str, string other) {
		return string.Equals(str, other);
	}

	public static int count(NSMutableArray array) {
		return array.count;
	}

	/// <summary>
	/// Leading number of the text, 0 when it does not start with one.
	/// </summary>
	public static int intValue(object str) {
		return (int)floatValue(str);
	}

	public static float floatValue(object str) {
		string s = ((string)str).Trim();
		for (int len = s.Length; len > 0; len--) {
			float re;
			if (float.TryParse(s.Substring(0, len), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out re)) {
				return re;
			}
		}
		return 0;
	}

	/// <summary>
	/// A non-negative random int.
	/// </summary>
	public static int arc4random() {
		return random.Next();
	}

	public static int arc4random(this object caller) {
		return arc4random();
	}

	public static double timeIntervalSince1970(this object caller) {
		return (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
	}

	public static CC3Node getOrAddCC3Node(this GameObject go) {
		return ZENNEMEXUtils.getOrAddCC3Node(go);
	}
}
