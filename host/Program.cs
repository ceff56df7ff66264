// The start: does the Unity player's part. It registers the scenes, loads the menu and runs frames
// on typed commands (taps, keys and stick moves).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Set on the first call only, so a later Start reloads the menu and runs a frame without
    /// registering the scenes or setting the player's settings again.
    /// </summary>
    static bool started;

    /// <summary>
    /// Reads commands from standard input until input ends or a trimmed line is "quit". Each line
    /// goes through Run, which prints its own output, and Engine.Quit runs once the loop ends.
    /// </summary>
    public static void Main()
    {
        // Comes before Start, so the PlayerPrefs path is given before any scene code reads or
        // writes prefs.
        PlayerPrefs.KeepIn(Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt"));
        Start();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Run(line);
        }
        Engine.Quit();
    }

    /// <summary>
    /// Registers the scenes, sets the player's settings and loads the menu.
    /// </summary>
    public static void Start()
    {
        if (!started)
        {
            started = true;
            SceneManager.Register("Menu", Scenes.Menu);
            SceneManager.Register("Game", () => Scenes.Game(false));
            SceneManager.Register("Survival", () => Scenes.Game(true));
            Application.companyName = "LANRIDOR";
            Application.bundleIdentifier = "com.example.carcombat";
            Screen.width = 1920;
            Screen.height = 1080;
            GBNHZinit.delays["reward1"] = 500;
            GBNHZinit.privacyPolicyUrl = "https://example.com/privacy";
        }
        Application.LoadLevel("Menu");
        // One frame after the load, so the menu's components have run before the first command is
        // read.
        Engine.Frame();
    }

    /// <summary>
    /// Runs one command line and returns what it printed. Every command but show and wait is
    /// followed by one frame; wait runs 60 frames a second.
    /// </summary>
    public static string Run(string line)
    {
        // Console.Out is swapped for a StringWriter, so everything the command and its frames
        // print is collected. The finally block puts the real writer back even after an exception,
        // and the collected text is then both echoed and returned.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            // Runs of spaces are dropped, so "click   Play" gives ["click", "Play"] and a blank
            // line gives an empty array, which Command reads as the verb "".
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int frames = Command(words);
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
            }
        }
        catch (Exception e)
        {
            // A missing argument or an unparsable number ends the command here, printed as type
            // name and message, and none of its frames run.
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }
        finally
        {
            Console.SetOut(console);
        }
        Console.Write(output);
        return output.ToString();
    }

    /// <summary>
    /// Returns how many frames Run should advance after the command.
    /// </summary>
    static int Command(string[] words)
    {
        string verb = words.Length > 0 ? words[0] : "";
        switch (verb)
        {
            case "show":
                Show();
                return 0;
            case "click":
            case "press":
            case "release":
                // Takes the first button with that exact name that Clickable accepts, so a
                // disabled button or one whose Image ignores raycasts counts as absent.
                Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == words[1] && Clickable(b));
                if (button == null)
                {
                    Console.WriteLine("no button " + words[1]);
                    return 0;
                }
                if (verb == "click")
                {
                    button.onClick.Invoke();
                }
                else
                {
                    // Press and release fire the Hold component's down and up events rather than
                    // onClick, which is how a held button such as Fire is driven.
                    Hold hold = button.GetComponent<Hold>();
                    (verb == "press" ? hold.down : hold.up).Invoke();
                }
                return 1;
            case "key":
                // The key is parsed by its KeyCode name, and any third word other than "down"
                // releases it.
                Input.SetKey(Enum.Parse<KeyCode>(words[1]), words[2] == "down");
                return 1;
            case "axis":
                Input.SetAxis(words[1], float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture));
                return 1;
            case "wait":
                // Seconds become frames at 60 per second, rounded: "wait 1.5" gives 90 frames and
                // "wait 0.001" gives 0.
                return (int)Math.Round(double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) * 60);
            case "":
                return 0;
        }
        Console.WriteLine("commands: show, click NAME, press NAME, release NAME, key KEY down|up, axis NAME VALUE, wait SECONDS, quit");
        return 0;
    }

    /// <summary>
    /// Clickable means the Button component is enabled and its Image, if it has one, takes
    /// raycasts.
    /// </summary>
    static bool Clickable(Button button)
    {
        Image image = button.GetComponent<Image>();
        return button.enabled && (image == null || image.raycastTarget);
    }

    /// <summary>
    /// Makes three passes: visible text, partial fill and clickable buttons for every object; then
    /// position and heading for root objects that have physics, have an agent or are clones; then
    /// every tinted, visible image.
    /// </summary>
    static void Show()
    {
        foreach (GameObject g in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject))
        {
            Text text = g.GetComponent<Text>();
            Image image = g.GetComponent<Image>();
            Button button = g.GetComponent<Button>();
            if (text != null && text.enabled)
            {
                Console.WriteLine(g.name + ": " + text.text);
            }
            // Only partial fills are printed, so a full bar stays quiet and 0.456 prints as "fill
            // 0.46".
            if (image != null && image.enabled && image.fillAmount < 1f)
            {
                Console.WriteLine(g.name + " fill " + Number(image.fillAmount, "0.00"));
            }
            if (button != null && Clickable(button))
            {
                Console.WriteLine("[" + g.name + "]");
            }
        }
        foreach (GameObject g in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject))
        {
            if (g.GetComponent<Rigidbody>() != null || g.GetComponent<UnityEngine.AI.NavMeshAgent>() != null || g.name.EndsWith("(Clone)"))
            {
                Vector3 p = g.transform.position;
                Console.WriteLine(g.name + " at " + Number(p.x, "0.0") + " " + Number(p.y, "0.0") + " " + Number(p.z, "0.0") + " heading " + Number(g.transform.eulerAngles.y, "0"));
            }
        }
        // Images with some alpha and not pure white are listed, so a colour change shows up in the
        // output.
        foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.enabled && i.color.a > 0f && (i.color.r < 1f || i.color.g < 1f || i.color.b < 1f)))
        {
            Vector3 p = image.transform.localPosition;
            Console.WriteLine(image.name + " colour " + Number(image.color.r, "0.00") + " " + Number(image.color.g, "0.00") + " " + Number(image.color.b, "0.00") + " at " + Number(p.x, "0.00") + " " + Number(p.y, "0.00"));
        }
    }

    /// <summary>
    /// The invariant culture keeps '.' as the decimal mark on every machine locale.
    /// </summary>
    static string Number(float value, string format)
    {
        return value.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
    }
}

/// <summary>
/// What a held button does when pressed and let go, as an event trigger sets it in the Inspector.
/// </summary>
public class Hold : MonoBehaviour
{
    /// <summary>
    /// Both events start out empty rather than null, so Invoke on a Hold with no listeners does
    /// nothing.
    /// </summary>
    public UnityEngine.Events.UnityEvent down = new UnityEngine.Events.UnityEvent();
    public UnityEngine.Events.UnityEvent up = new UnityEngine.Events.UnityEvent();
}
