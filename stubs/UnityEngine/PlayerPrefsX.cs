// Replacement for the outside script PlayerPrefsX (not its code): booleans, vectors and arrays kept
// as text through PlayerPrefs. A missing key reads as false, Vector3.zero or an empty array.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	const char ItemSeparator = '\n';

	public static void SetBool(string key, bool value) { PlayerPrefs.SetString(key, value ? "1" : "0"); }
	public static bool GetBool(string key) { return PlayerPrefs.GetString(key, "0") == "1"; }

	public static void SetVector3(string key, Vector3 value) { PlayerPrefs.SetString(key, Format(value)); }
	public static Vector3 GetVector3(string key) { return PlayerPrefs.HasKey(key) ? Parse(PlayerPrefs.GetString(key, "")) : Vector3.zero; }

	public static void SetVector3Array(string key, Vector3[] values) { SetArray(key, values.Select(Format)); }
	public static Vector3[] GetVector3Array(string key) { return GetArray(key).Select(Parse).ToArray(); }

	public static void SetIntArray(string key, int[] values) { SetArray(key, values.Select(v => v.ToString(CultureInfo.InvariantCulture))); }
	public static int[] GetIntArray(string key) { return GetArray(key).Select(v => int.Parse(v, CultureInfo.InvariantCulture)).ToArray(); }

	public static void SetStringArray(string key, string[] values) { SetArray(key, values); }
	public static string[] GetStringArray(string key) { return GetArray(key); }

	static void SetArray(string key, System.Collections.Generic.IEnumerable<string> items)
	{
		PlayerPrefs.SetString(key, string.Join(ItemSeparator.ToString(), items));
	}

	static string[] GetArray(string key)
	{
		string text = PlayerPrefs.GetString(key, "");
		return text.Length == 0 ? new string[0] : text.Split(ItemSeparator);
	}

	static string Format(Vector3 v)
	{
		return string.Join(";", new[] { v.x, v.y, v.z }.Select(f => f.ToString("R", CultureInfo.InvariantCulture)));
	}

	static Vector3 Parse(string text)
	{
		float[] f = text.Split(';').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
		return new Vector3(f[0], f[1], f[2]);
	}
}
