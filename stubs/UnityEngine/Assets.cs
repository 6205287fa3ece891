// Stand-in for the Unity engine (host): the application, assets and asset bundles. There is no art:
// Resources.Load finds only the text assets shipped under Resources/ (PATH.txt), and a bundle answers each name with an empty asset of the asked type
// (a blank GameObject outside the scene, ready to Instantiate).
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName = "";
		public static string persistentDataPath = Directory.CreateDirectory (Path.Combine (AppContext.BaseDirectory, "persistent")).FullName;
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Texture : Object { }

	public static class Resources
	{
		public static T Load<T> (string path) where T : Object
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
			return typeof (T) == typeof (TextAsset) && File.Exists (file) ? new TextAsset { text = File.ReadAllText (file) } as T : null;
		}
		public static void UnloadAsset (Object assetToUnload) { }
		public static void UnloadUnusedAssets () { }
	}

	public class AssetBundle : Object
	{
		public Object Load (string name) { return Load (name, typeof (GameObject)); }

		public Object Load (string name, Type type)
		{
			if (type != typeof (GameObject))
				return (Object)Activator.CreateInstance (type);
			GameObject asset = new GameObject (name);
			EngineLoop.roots.Remove (asset);
			return asset;
		}
	}
}
