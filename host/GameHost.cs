using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: registers the scenes, starts the app and runs typed commands, each
/// followed by one frame (wait by as many as its seconds). The exe and the tests both go through
/// this class.
/// </summary>
public class GameHost
{
    public const string Help =
        "click NAME[#N] | press NAME | release NAME | leave NAME | tap | swipe left|right | back\n" +
        "wait SECONDS | pause | resume | show | help | quit";

    private readonly TextWriter m_output;
    private readonly string m_prefsPath;

    public bool Finished { get; private set; }

    public GameHost(TextWriter output, string prefsPath, int seed)
    {
        m_output = output;
        m_prefsPath = prefsPath;

        Engine.Reset();
        Engine.Output = output;
        UnityEngine.Random.InitState(seed);
        if (File.Exists(prefsPath))
        {
            PlayerPrefs.Load(prefsPath);
        }

        Engine.RegisterScene("Init", SceneBuilder.BuildInit);
        Engine.RegisterScene("Menu", SceneBuilder.BuildMenu);
    }

    /// <summary>
    /// Starts the app as a device does: the start scene, the unpause of an app start, then the
    /// frames that load the game scene and start it.
    /// </summary>
    public void Start()
    {
        Engine.LoadScene("Init");
        Engine.SendToAll("OnApplicationPause", false);
        Engine.Frame();
        Engine.Frame();
    }

    public void Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || Finished)
        {
            return;
        }

        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "click":
                Click(arg);
                break;
            case "press":
                Pointer<IPointerDownHandler>(arg, h => h.OnPointerDown(new PointerEventData()));
                break;
            case "release":
                Pointer<IPointerUpHandler>(arg, h => h.OnPointerUp(new PointerEventData()));
                break;
            case "leave":
                Pointer<IPointerExitHandler>(arg, h => h.OnPointerExit(new PointerEventData()));
                break;
            case "tap":
                Input.SimulateMouse(0, true, new Vector3(500f, 500f, 0f));
                Engine.Frame();
                Input.SimulateMouse(0, false, new Vector3(500f, 500f, 0f));
                break;
            case "swipe":
                Input.SimulateMouse(0, true, new Vector3(500f, 500f, 0f));
                Engine.Frame();
                Input.SimulateMouse(0, false, new Vector3(arg == "left" ? 300f : 700f, 500f, 0f));
                break;
            case "back":
                Input.SimulateKey(KeyCode.Escape);
                break;
            case "wait":
                int frames = (int)Math.Round(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) / Time.fixedDeltaTime);
                for (int i = 1; i < frames; i++)
                {
                    Engine.Frame();
                }
                break;
            case "pause":
            case "resume":
                Engine.SendToAll("OnApplicationPause", words[0] == "pause");
                break;
            case "show":
                m_output.Write(Screen());
                break;
            case "help":
                m_output.WriteLine(Help);
                break;
            case "quit":
                Quit();
                return;
            default:
                m_output.WriteLine("unknown command: " + words[0]);
                return;
        }

        // A scene loaded at the end of the frame starts in the next one, before the screen is read.
        if (Engine.Frame())
        {
            Engine.Frame();
        }
        if (Engine.QuitRequested)
        {
            Quit();
        }
    }

    /// <summary>
    /// Leaves as a device does: the app is paused first, then the prefs are written.
    /// </summary>
    public void Quit()
    {
        if (Finished)
        {
            return;
        }

        Engine.SendToAll("OnApplicationPause", true);
        PlayerPrefs.Save(m_prefsPath);
        Finished = true;
    }

    /// <summary>
    /// The active object of that name; NAME#2 is the second of them.
    /// </summary>
    public static GameObject Find(string name)
    {
        int index = 1;
        int hash = name.LastIndexOf('#');
        if (hash > 0)
        {
            index = int.Parse(name.Substring(hash + 1));
            name = name.Substring(0, hash);
        }

        return Engine.Objects().Where(o => o.name == name && o.activeInHierarchy).Skip(index - 1).FirstOrDefault();
    }

    private void Click(string name)
    {
        GameObject obj = Find(name ?? "");
        Button button = obj != null ? obj.GetComponent<Button>() : null;
        if (button == null)
        {
            m_output.WriteLine("no button: " + name);
        }
        else if (!button.interactable)
        {
            m_output.WriteLine("not interactable: " + name);
        }
        else
        {
            button.onClick.Invoke();
        }
    }

    private void Pointer<T>(string name, Action<T> send) where T : class
    {
        GameObject obj = Find(name ?? "");
        T handler = obj != null ? obj.GetComponent<T>() : null;
        if (handler == null)
        {
            m_output.WriteLine("no pointer handler: " + name);
            return;
        }

        send(handler);
    }

    /// <summary>
    /// Each active object with a text, a button or a pointer handler, by path, with its text.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        foreach (GameObject obj in Engine.Objects())
        {
            if (!obj.activeInHierarchy)
            {
                continue;
            }

            Text text = obj.GetComponent<Text>();
            TextMesh mesh = obj.GetComponent<TextMesh>();
            Button button = obj.GetComponent<Button>();
            bool pointer = obj.GetComponent<IPointerDownHandler>() != null || obj.GetComponent<IPointerExitHandler>() != null;
            if (text == null && mesh == null && button == null && !pointer)
            {
                continue;
            }

            screen.Append(Path(obj.transform));
            if (button != null)
            {
                screen.Append(button.interactable ? " [button]" : " [button, disabled]");
            }
            if (pointer)
            {
                screen.Append(" [press]");
            }
            if (text != null || mesh != null)
            {
                screen.Append(": ").Append((text != null ? text.text : mesh.text).Replace("\n", " "));
            }
            screen.AppendLine();
        }
        return screen.ToString();
    }

    private static string Path(Transform t)
    {
        return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
    }
}
