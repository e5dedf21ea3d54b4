// The start: does the Unity player's part. Scene 0 makes the ad managers and loads the menu (scene 1); each
// scene (1 the menu; 2, 3, 4 chapters 1, 2, 3) holds a canvas with GuiManager, its fields wired to the scene's
// objects. It runs the frames and takes typed lines: a tap on a GuiManager public method, `wait S` or `key Escape`.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game without an engine, taking the player's part from typed lines. Boot clears the
/// engine's static state, sets BuildScene as what SceneManager builds for each scene index, makes
/// the scene-0 ad objects and runs one frame, which loads the menu. Main then alternates. Each line
/// goes to Type, which runs 0.1-second frames, holds a key for one frame, or calls a public
/// GuiManager method on the current instance and runs a frame. After each line, Report prints the
/// scene, the active panels and whichever screen values changed since the last report.
/// </summary>
public static class Program
{
    /// <summary>
    /// Game seconds per simulated frame: `wait 2.7` runs Math.Round(2.7 / 0.1) = 27 frames, and
    /// `wait 0.04` rounds to zero frames and does nothing.
    /// </summary>
    const float frame = 0.1f;
    /// <summary>
    /// Last printed value of each screen key, so that Report prints only differences; BuildScene
    /// replaces it on every scene load.
    /// </summary>
    static Dictionary<string, string> shown = new Dictionary<string, string>();

    public static void Main()
    {
        Boot();
        Console.WriteLine(Report());
        string line;
        // Stops once Application.Quit sets Engine.quit, or when input ends and ReadLine gives
        // null.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Type(line);
            Console.WriteLine(Report());
        }
    }

    // Scene 0: the ad managers, which live through loads; then the menu.
    public static void Boot()
    {
        // Reset and the next two lines clear static state left by an earlier boot, which lets the
        // tests boot once per test in one process.
        Engine.Reset();
        AppLovin.videoReadyAt = -1f;
        GuiManager.chkBanner = false;
        // Must be set before the first LoadScene, because the frame that performs the load calls
        // build.
        SceneManager.build = BuildScene;
        // Made right after Reset, while the active scene index is still 0, so these objects carry
        // scene 0 and survive every later load.
        new GameObject("AdsManager").AddComponent<AdsManager>();
        new GameObject("InterstitialAdTest").AddComponent<InterstitialAdTest>();
        // LoadScene only records the request; the Frame below performs it at its start, then runs
        // the new canvas's Awake and Start in that same frame.
        SceneManager.LoadScene(1);
        Engine.Frame(frame);
    }

    public static void Type(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        if (words[0] == "wait")
        {
            // Needs a second word that parses as a float.
            for (int i = (int)Math.Round(float.Parse(words[1]) / frame); i > 0; i--)
            {
                Engine.Frame(frame);
            }
            return;
        }
        if (words[0] == "key")
        {
            // The name must be a KeyCode member; the key stays pressed for the one frame at the
            // end of Type and is then cleared.
            Input.pressed = Enum.Parse<KeyCode>(words[1]);
        }
        else
        {
            // GetMethod with only a name finds public members, so every public GuiManager method
            // can be tapped and private ones cannot.
            MethodInfo tap = typeof(GuiManager).GetMethod(words[0]);
            if (tap == null)
            {
                Console.WriteLine("no such tap: " + words[0]);
                return;
            }
            ParameterInfo[] parameters = tap.GetParameters();
            object[] args = new object[parameters.Length];
            try
            {
                if (parameters.Length > 0)
                {
                    // Only the first parameter is filled, from the second word: `GunDetailSwitch
                    // -1` converts "-1" to the int -1. Any further parameters stay null, and a
                    // missing word becomes "", which does not convert to a number and ends in the
                    // catch.
                    args[0] = Convert.ChangeType(words.Length > 1 ? words[1] : "", parameters[0].ParameterType);
                }
                // Invoke wraps the tap's own exception in a TargetInvocationException, which is
                // why the catch prints InnerException when there is one.
                tap.Invoke(GuiManager.instance, args);
            }
            catch (Exception e)
            {
                // As Unity's console: the tap's exception is logged and the game goes on.
                Console.WriteLine("exception: " + (e.InnerException ?? e).Message);
            }
        }
        // One frame follows each tap or key, so Update sees the key, and invokes that fall due by
        // the new time run before the report.
        Engine.Frame(frame);
        Input.pressed = KeyCode.None;
    }

    // The scene, the panel shown, then what changed on screen since the last report.
    public static string Report()
    {
        List<string> lines = new List<string>();
        List<int> panels = new List<int>();
        // Collects every active panel, so the line can list several indices, or none.
        for (int i = 0; i < GuiManager.instance.uiPanels.Length; i++)
        {
            if (GuiManager.instance.uiPanels[i].activeSelf)
            {
                panels.Add(i);
            }
        }
        lines.Add("scene " + SceneManager.GetActiveScene().buildIndex + ", panel " + string.Join(",", panels));
        foreach (KeyValuePair<string, string> now in Screen())
        {
            // A key is printed when it is new or its value changed; keys that vanished, as on a
            // scene load, are not printed and stay in shown.
            if (!shown.TryGetValue(now.Key, out string before) || before != now.Value)
            {
                lines.Add("  " + now.Key + ": " + now.Value);
            }
            shown[now.Key] = now.Value;
        }
        return string.Join(Environment.NewLine, lines);
    }

    static Dictionary<string, string> Screen()
    {
        Dictionary<string, string> screen = new Dictionary<string, string>();
        foreach (GameObject thing in GameObject.all)
        {
            screen[thing.name] = thing.activeSelf ? "shown" : "hidden";
            if (thing.GetComponent<Text>() is Text text)
            {
                screen[thing.name + " text"] = text.text;
            }
            if (thing.GetComponent<Image>() is Image image)
            {
                // Formatted to at most two decimals: 0.3 prints "0.3", a full bar prints "1".
                screen[thing.name + " fill"] = image.fillAmount.ToString("0.##");
                screen[thing.name + " sprite"] = image.sprite ? image.sprite.name : "none";
            }
            if (thing.GetComponent<Button>() is Button button)
            {
                screen[thing.name + " button"] = button.interactable ? "interactable" : "not interactable";
            }
        }
        return screen;
    }

    static void BuildScene(int scene)
    {
        // Called from SceneManager.LoadRequested after the old scene's objects are dropped, so
        // every load, even of the same scene, makes a new GuiManager.
        GuiManager gui = new GameObject("Canvas").AddComponent<GuiManager>();
        // Panels "panel 0" to "panel 18", with only panel 0 shown at first; the other arrays made
        // with Many also start on their first entry.
        gui.uiPanels = Many("panel", 19, 0);
        gui.CanvaceIndicator = Make("indicator", false);
        gui.controlManager = Make("controls", false);
        gui.rateuspanel = Make("rate us panel", false);
        gui.selectBtn = Make("select button", true);
        gui.buyBtn = Make("buy button", false);
        gui.gunPriceText = Add<Text>("gun price");
        // Price of each of the four guns in GunDiscription, by index.
        gui.gunPrice = new int[] { 0, 500, 1000, 2000 };
        gui.totalCointText = Add<Text>("coins");
        gui.totalCointText1 = new Text[] { Add<Text>("coins level screen"), Add<Text>("coins shop") };
        gui.totalCoinGunText = Add<Text>("coins gun shop");
        gui.Appversion = Add<Text>("version");
        gui.healthText = Add<Text>("health");
        gui.loadingImage = Add<Image>("loading bar");
        gui.timeRemainsImage = Add<Image>("revive countdown");
        gui.Damage = Add<Image>("damage bar");
        gui.Accuracy = Add<Image>("accuracy bar");
        gui.Range = Add<Image>("range bar");
        gui.EnemyDiscription = Many("enemy", 3, 0);
        gui.LoactionDiscription = Many("location", 3, 0);
        gui.GunDiscription = Many("gun", 4, 0);
        gui.Medals = new Image[15];
        for (int i = 0; i < gui.Medals.Length; i++)
        {
            gui.Medals[i] = Add<Image>("medal " + (i + 1));
        }
        gui.star1 = new Sprite { name = "1 star" };
        gui.star2 = new Sprite { name = "2 stars" };
        gui.star3 = new Sprite { name = "3 stars" };
        // Button numbers start at 1, and every button begins shown and interactable.
        gui.levelButtons = Buttons("chapter button", 3);
        gui.SublevelButtons = Buttons("chapter 1 level", 5);
        gui.SublevelButtons2 = Buttons("chapter 2 level", 5);
        gui.SublevelButtons3 = Buttons("chapter 3 level", 5);
        gui.playerhealth = 100f;
        // Only chapter scenes (2 to 4) get a player. Its PlayerWeapons points at its own
        // WeaponBehavior, and the body object sits under the player's transform.
        if (scene > 1)
        {
            GameObject player = new GameObject("player");
            gui.player = player.AddComponent<FPSPlayer>();
            player.AddComponent<PlayerWeapons>().CurrentWeaponBehaviorComponent = player.AddComponent<WeaponBehavior>();
            gui.visiblebody = Make("player body", true);
            gui.visiblebody.transform.parent = player.transform;
        }
        // A snapshot taken here makes the next report print only the changes that Awake, Start or
        // later frames make, not the whole freshly built scene.
        shown = Screen();
    }

    static GameObject Make(string name, bool active)
    {
        GameObject thing = new GameObject(name);
        thing.SetActive(active);
        return thing;
    }

    static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    // Objects named "name 0", "name 1" …, only the one at index showing shown.
    static GameObject[] Many(string name, int count, int showing)
    {
        GameObject[] things = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            things[i] = Make(name + " " + i, i == showing);
        }
        return things;
    }

    static GameObject[] Buttons(string name, int count)
    {
        GameObject[] things = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            things[i] = Make(name + " " + (i + 1), true);
            things[i].AddComponent<Button>();
        }
        return things;
    }
}
