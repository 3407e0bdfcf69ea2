// Stand-in for the Unity engine: Resources (files in the "Resources" folder beside the program) and TextAsset. Not the engine; a small replacement so the game's scripts run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine {
	public static class Resources {
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		// A TextAsset comes from a file "path.*"; other kinds of asset have no file here and are
		// blank objects of their type named after the path.
		public static Object Load(string path, Type systemTypeInstance) {
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
			string name = Path.GetFileName(path);
			string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*") : new string[0];
			if (typeof(TextAsset).IsAssignableFrom(systemTypeInstance))
				return files.Length > 0 ? Make(files[0], systemTypeInstance) : null;
			return Make(name, systemTypeInstance);
		}

		// The files under the folder, as objects of the type (an array of that type).
		public static Object[] LoadAll(string path, Type systemTypeInstance) {
			string dir = Path.Combine(Root, path);
			string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, "*", SearchOption.AllDirectories) : new string[0];
			Array.Sort(files, StringComparer.Ordinal);
			Object[] found = (Object[])Array.CreateInstance(systemTypeInstance, files.Length);
			for (int i = 0; i < files.Length; i++) found[i] = Make(files[i], systemTypeInstance);
			return found;
		}

		static Object Make(string file, Type type) {
			Object o = (Object)Activator.CreateInstance(type, true);
			o.name = Path.GetFileNameWithoutExtension(file);
			TextAsset text = o as TextAsset;
			if (text != null) text.data = File.ReadAllBytes(file);
			return o;
		}
	}

	public class TextAsset : Object {
		internal byte[] data = new byte[0];
		TextAsset() { }
		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
		public string text { get { return Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
		public byte[] bytes { get { return data; } }
		public override string ToString() { return text; }
	}
}
