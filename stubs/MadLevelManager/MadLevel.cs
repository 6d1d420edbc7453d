// Small working replacement for the MadLevelManager level kit: the host sets the level
// configuration; loading a level sets its name and arguments and loads its scene.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace MadLevelManager
{
	public class MadLevelEntry {
		public string name;
		public MadLevel.Type type = MadLevel.Type.Level;
		public string sceneName;
		public string arguments = "";
		// Scenes that continue this level, in order.
		public string[] extensions = new string[0];
	}

	public static class MadLevel {
		public enum Type {
			Other,
			Level,
			Extra
		}

		public static List<MadLevelEntry> configuration = new List<MadLevelEntry>();
		public static string currentLevelName;
		public static string arguments;
		static int extension = -1;

		public static bool hasExtension {
			get { return Current().extensions.Length > 0; }
		}

		public static bool CanContinue () {
			return extension + 1 < Current().extensions.Length;
		}

		public static void Continue () {
			extension++;
			SceneManager.LoadScene(Current().extensions[extension]);
		}

		public static bool HasNextInGroup (Type type) {
			return Next(type) != null;
		}

		public static void LoadNextInGroup (Type type) {
			Load(Next(type));
		}

		public static void LoadLevelByName (string levelName) {
			Load(configuration.Find(l => l.name == levelName));
		}

		static MadLevelEntry Current () {
			return configuration.Find(l => l.name == currentLevelName);
		}

		static MadLevelEntry Next (Type type) {
			for (int i = configuration.IndexOf(Current()) + 1; i < configuration.Count; i++) {
				if (configuration[i].type == type) {
					return configuration[i];
				}
			}
			return null;
		}

		static void Load (MadLevelEntry level) {
			currentLevelName = level.name;
			arguments = level.arguments;
			extension = -1;
			SceneManager.LoadScene(level.sceneName);
		}
	}

	public static class MadLevelProfile {
		static Dictionary<string, bool> completed = new Dictionary<string, bool>();

		public static void SetCompleted (string levelName, bool value) {
			completed[levelName] = value;
		}

		public static bool IsCompleted (string levelName) {
			return completed.ContainsKey(levelName) && completed[levelName];
		}
	}
}
