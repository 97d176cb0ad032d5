// Stand-in for the rest of the Unity engine that the scripts call (UnityEngine.dll and its UI,
// event and networking parts), not Unity itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }

    public enum KeyCode { Escape = 27 }

    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero => new Vector2();
        public static Vector2 one => new Vector2 { x = 1, y = 1 };
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "IPTV");

        /// <summary>A per-user folder; the host may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set => dataPath = value;
        }

        /// <summary>Set by Quit; the host stops when it sees it.</summary>
        public static bool hasQuit { get; private set; }

        public static void Quit() => hasQuit = true;
    }

    /// <summary>Kept in a file under persistentDataPath, written at each change.</summary>
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Load() => File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => Load().ContainsKey(key);

        public static int GetInt(string key) => Load().TryGetValue(key, out string value) ? int.Parse(value) : 0;

        public static void SetInt(string key, int value)
        {
            var prefs = Load();
            prefs[key] = value.ToString();
            // Writes the file on every SetInt, whereas Unity keeps changes in memory until
            // PlayerPrefs.Save or a normal quit.
            File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public class YieldInstruction
    {
        internal virtual bool Waiting => false;
    }

    public class WaitForSeconds : YieldInstruction
    {
        readonly float until;
        /// <summary>
        /// The deadline is fixed when the object is built, whereas Unity starts counting when the
        /// coroutine yields it.
        /// </summary>
        public WaitForSeconds(float seconds) { until = EngineLoop.time + seconds; }
        internal override bool Waiting => EngineLoop.time < until;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Task task;
        public bool isDone => task.IsCompleted;
        internal override bool Waiting => !isDone;
    }
}

namespace UnityEngine.Networking
{
    /// <summary>A GET request, handed on to HttpClient.</summary>
    public class UnityWebRequest
    {
        static readonly HttpClient client = new HttpClient();
        string url;

        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri };

        public AsyncOperation SendWebRequest() => new AsyncOperation
        {
            task = Task.Run(async () =>
            {
                try { downloadHandler.text = await client.GetStringAsync(url); }
                catch (Exception e) { error = e.Message; }
            })
        };
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() => listeners.ToList().ForEach(l => l());
        internal UnityEvent Copy() => new UnityEvent { listeners = listeners.ToList() };
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public enum InputButton { Left, Right, Middle }
        public InputButton button;
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
        public UnityEvent onValueChanged = new UnityEvent();
    }

    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            // Only the mouse button is checked; unlike Unity's Button, this stub does not skip the
            // click when the button is inactive or not interactable.
            if (eventData.button == PointerEventData.InputButton.Left) onClick.Invoke();
        }
    }
}
