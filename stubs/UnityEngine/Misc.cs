// Part of the plain stand-in for the Unity engine: Time, Debug, Application, PlayerPrefs, scenes and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        public static float time { get; internal set; }

        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }

        /// <summary>
        /// Draws nothing in this stub, while Unity shows the ray as a line in the Scene view of the
        /// editor.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class Application
    {
        // A folder in this machine's user data.
        public static string persistentDataPath
        {
            get
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity-stand-in");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // The host is a desktop player, as the editor is.
        public static bool isEditor
        {
            get { return true; }
        }

        // No browser or store here: the URL is printed.
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }

    // Kept in a file under persistentDataPath, so progress survives a restart.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int cut = line.LastIndexOf('=');
                            if (cut > 0 && int.TryParse(line.Substring(cut + 1), out int value))
                            {
                                values[line.Substring(0, cut)] = value;
                            }
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Each SetInt and DeleteAll rewrites the whole file at once here, while Unity keeps
            // changes in memory until PlayerPrefs.Save is called or the application quits.
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in Values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(FilePath, lines);
        }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped in this stub, unlike Unity, which keeps it in the attribute's
        /// header field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped here, while Unity keeps them in the attribute's min and max
        /// fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SelectionBaseAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type requiredType;

        public RequireComponent(Type requiredComponent)
        {
            requiredType = requiredComponent;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    // The scenes are the host's Engine.BuildSettings; a load happens at the end of the frame.
    public static class SceneManager
    {
        public static int sceneCountInBuildSettings
        {
            get { return Engine.BuildSettings.Count; }
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.activeScene };
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.BuildSettings.Count)
            {
                throw new ArgumentException("Scene with build index " + sceneBuildIndex + " is not in the build settings.");
            }
            Engine.pendingScene = sceneBuildIndex;
        }
    }
}
