// A plain stand-in for the game engine: assets (Resources, TextAsset), saved values (PlayerPrefs),
// the log (Debug, Application.OpenURL) and layer names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

		// Text assets are read from Root/<path>.txt, .csv or .json.
		static readonly string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		// A GameObject becomes a prefab: taken out of the scene (so it never runs) and made
		// active, so that Instantiate gives active copies. Build it inactive, so that its own
		// components do not wake.
		public static void Register(string path, Object asset)
		{
			if( asset is GameObject go ) go.MakeTemplate();
			_assets[path] = asset;
		}

		// A registered asset, else a text file, else null.
		public static Object Load(string path)
		{
			if( _assets.TryGetValue(path, out Object asset) ) return asset;
			foreach( string ext in new string[] { ".txt", ".csv", ".json" } )
			{
				string file = Path.Combine(Root, path + ext);
				if( File.Exists(file) ) return new TextAsset(File.ReadAllText(file));
			}
			return null;
		}
	}

	// Int values by key, kept in memory; Save writes "key=value" lines to the loaded path (none if null).
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, int> _ints = new SortedDictionary<string, int>(StringComparer.Ordinal);

		static string _path;

		// Forgets every value, sets the path and reads the file back if there is one.
		public static void Load(string path)
		{
			_path = path;
			_ints.Clear();
			if( path == null || !File.Exists(path) ) return;
			foreach( string line in File.ReadAllLines(path) )
			{
				int eq = line.LastIndexOf('=');
				if( eq > 0 && int.TryParse(line.Substring(eq + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) )
				{
					_ints[line.Substring(0, eq)] = v;
				}
			}
		}

		public static void Save()
		{
			if( _path != null ) File.WriteAllLines(_path, _ints.Select(kv => kv.Key + "=" + kv.Value.ToString(CultureInfo.InvariantCulture)));
		}

		public static bool HasKey(string key) { return _ints.ContainsKey(key); }
		public static int GetInt(string key) { return _ints.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { _ints[key] = value; }
		public static void DeleteAll() { _ints.Clear(); }
	}

	public static class Debug
	{
		// Where every log line goes; the host may replace it (to prefix the frame, or to collect).
		public static Action<string> Sink = Console.WriteLine;

		public static void Log(object message)
		{
			Sink?.Invoke(message == null ? "Null" : message.ToString());
		}
	}

	public static class Application
	{
		public static readonly List<string> OpenedURLs = new List<string>();

		public static void OpenURL(string url)
		{
			OpenedURLs.Add(url);
			Debug.Sink?.Invoke("OpenURL " + url);
		}
	}

	public struct LayerMask
	{
		static readonly string[] _names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"ITEM", "TARGET", "FOOD", "FRIEND", "PIG", "LITTLE_PIG" };

		// The layer number of a name in the fixed table above; -1 if unknown.
		public static int NameToLayer(string layerName)
		{
			return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(_names, layerName);
		}
	}
}
