// Stand-in for the Unity engine's Time, Input, Debug, Application, sound and animation.
using System;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    /// <summary>
    /// Input and Time.time read Host state, scene loads are handed to Host, and sounds and
    /// animation plays are only recorded.
    /// </summary>
    public enum KeyCode { None, Escape }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Host.time; } }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
        public static bool GetButton(string buttonName) { return Host.buttons.Contains(buttonName); }
        public static float GetAxis(string axisName) { return Host.axes.TryGetValue(axisName, out float v) ? v : 0f; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        /// <summary>
        /// Draws nothing, whereas Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static class Application
    {
        public const string SaveFolderVariable = "TANK_SAVE_DIR";

        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable(SaveFolderVariable);
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TankBattle");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public static void LoadLevel(int index) { Host.pendingLevel = index; }
        public static void LoadLevel(string name) { Host.pendingLevel = name; }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            Host.loads.Add(op);
            return op;
        }

        /// <summary>
        /// Writes the same embedded bytes on every call instead of capturing the screen as Unity
        /// does.
        /// </summary>
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public static AudioClip lastPlayed;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            lastPlayed = clip;
            Debug.Log("sound " + clip + " at " + position);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class Animation : Behaviour
    {
        public string playing;

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }
    }

    public class Animator : Behaviour { }
}
