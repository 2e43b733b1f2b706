/*
 * Drives the game from text. Main opens a scene through Open, then passes each nonblank input line
 * to Run, which reads the first word as a command, acts through EngineHost frames, simulated input
 * or SendMessage, and answers with State's one-line summary or an error text. Open registers the
 * scene builders before loading, so it has to run before any command. State reports the run scene
 * when a PlayerController exists, otherwise the menu's UIController.
 */
using System;
using System.Globalization;
using System.Linq;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part. It loads a scene and turns typed commands into frames,
/// keys, swipes and button messages, printing a line of state after each.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // With no argument the menu is opened; any first argument is taken as a scene name.
        Open(args.Length > 0 ? args[0] : "UIScene");
        Console.WriteLine(State());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            Console.WriteLine(Run(line));
        }
        return 0;
    }

    /// <summary>
    /// Starts as the game does, in the menu, and goes on to the given scene.
    /// </summary>
    public static void Open(string scene)
    {
        Scenes.Register();
        // The menu always loads first, so another scene is reached only after the menu's objects
        // have run, as in play.
        EngineHost.LoadScene("UIScene");
        if (scene != "UIScene")
        {
            EngineHost.LoadScene(scene);
        }
    }

    /// <summary>
    /// Runs one command and returns the state line, or what was wrong with the command.
    /// </summary>
    public static string Run(string line)
    {
        // Words are split on spaces with empties dropped, so "swipe 1 2  3 4" gives five words; a
        // missing word or an unparsable number throws inside the try and comes back as a "cannot
        // do" reply instead of ending the loop.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w[0])
            {
                case "wait":
                    Wait(Number(w[1]));
                    break;
                case "key":
                    Key(Enum.Parse<KeyCode>(w[1], true));
                    break;
                case "back":
                    Key(KeyCode.Escape);
                    break;
                case "swipe":
                    // A swipe spans three frames: press at the first point, move to the second,
                    // then release, so input code sees down, drag and up on separate frames.
                    EngineHost.MouseDown(new Vector2(Number(w[1]), Number(w[2])));
                    EngineHost.Frame();
                    EngineHost.MouseMove(new Vector2(Number(w[3]), Number(w[4])));
                    EngineHost.Frame();
                    EngineHost.MouseUp();
                    EngineHost.Frame();
                    break;
                case "click":
                    GameObject target = GameObject.Find(w[1]);
                    if (target == null)
                    {
                        return "unknown object: " + w[1];
                    }
                    if (w.Length > 3)
                    {
                        target.SendMessage(w[2], Argument(w[3]));
                    }
                    else
                    {
                        target.SendMessage(w[2]);
                    }
                    EngineHost.Frame();
                    break;
                case "show":
                    UIController.Instance.Show(Enum.Parse<UIBoxType>(w[1], true));
                    EngineHost.Frame();
                    break;
                case "spawn":
                    Transform item = PoolManager.Pools["ItemPool"].Spawn(w[1]);
                    // The lane number is scaled by 1.8 for x and z is relative to the runner:
                    // "spawn Coin 1 20" puts a coin at x 1.8, 20 units ahead. It relies on the run
                    // scene's ItemPool and runner, and no frame runs, so the item only acts on the
                    // next command that advances time.
                    item.position = new Vector3(Number(w[2]) * 1.8f, 0, PlayerController.Instance.transform.position.z + Number(w[3]));
                    break;
                case "scene":
                    EngineHost.LoadScene(w[1]);
                    break;
                case "print":
                    break;
                default:
                    return "unknown command: " + w[0];
            }
        }
        catch (Exception e)
        {
            return "cannot do '" + line.Trim() + "': " + e.Message;
        }
        return State();
    }

    /// <summary>
    /// Runs frames of 1/60 s for the given game time.
    /// </summary>
    public static void Wait(float seconds)
    {
        // Time is rounded to whole frames: "wait 0.5" runs 30 frames, while "wait 0.008" gives
        // 0.48, which rounds to 0 frames.
        for (int i = 0; i < (int)Math.Round(seconds * 60); i++)
        {
            EngineHost.Frame();
        }
    }

    /// <summary>
    /// Holds a key down for one frame.
    /// </summary>
    public static void Key(KeyCode key)
    {
        // The key stays down for one whole frame and is released on the next, so scripts polling
        // in Update see it pressed exactly once.
        EngineHost.PressKey(key);
        EngineHost.Frame();
        EngineHost.ReleaseKey(key);
        EngineHost.Frame();
    }

    public static string State()
    {
        if (PlayerController.Instance != null)
        {
            GameData data = GameData.Instance;
            Vector3 p = PlayerController.Instance.transform.position;
            // InvariantCulture keeps dots as decimal points on any locale; the pay box counts as
            // open only while its DiscountGiftBox child is active.
            return string.Format(CultureInfo.InvariantCulture,
                "lane={0} pos={1:0.00} {2:0.00} {3:0.00} state={4} score={5} distance={6:0.0} hp={7} coins={8} pause={9} dead={10} screens={11}",
                PlayerController.Instance.roadPositionRun, p.x, p.y, p.z, data.CurPlayerState, data.ScoreCount, data.RunDistance,
                data.PlayerHP, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin), data.IsPause, data.IsDead,
                Active(UIManager.Instance.playerUI, UIManager.Instance.gameStartBox, UIManager.Instance.gameRecordBox, UIManager.Instance.pauseBox,
                    UIManager.Instance.scoreBox, UIManager.Instance.gamePayBox.DiscountGiftBox.activeSelf ? UIManager.Instance.gamePayBox : null));
        }
        if (UIController.Instance != null)
        {
            UIController ui = UIController.Instance;
            // The open list takes every UIBoxBase field of UIController by reflection plus the two
            // extra screens; this format uses the current culture.
            return string.Format("box={0} open={1} coins={2} jewels={3} music={4} sound={5}",
                ui.curBoxType,
                Active(typeof(UIController).GetFields().Select(f => f.GetValue(ui) as UIBoxBase).Where(b => b != null)
                    .Concat(new Component[] { AotemanZaohuan.Instance, LoadingPage.Instance }).ToArray()),
                PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin), PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel),
                PlayerData.Instance.GetMusicState() ? "on" : "off", PlayerData.Instance.GetSoundState() ? "on" : "off");
        }
        return "no scene";
    }

    private static string Active(params Component[] parts)
    {
        // Only self-active parts are listed, each name once; with none active the text is "-".
        string names = string.Join(",", parts.Where(c => c != null && c.gameObject.activeSelf).Select(c => c.name).Distinct());
        return names.Length > 0 ? names : "-";
    }

    private static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A number with a decimal point is a float, one without an int.
    /// </summary>
    private static object Argument(string text)
    {
        // "2.5" gives float 2.5, "7" gives int 7 and "true" gives bool true, while "1e3" has no
        // dot and is neither int nor bool, so it stays a string; the int parse uses the current
        // culture.
        if (text.Contains('.') && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
        {
            return f;
        }
        if (int.TryParse(text, out int i))
        {
            return i;
        }
        if (bool.TryParse(text, out bool b))
        {
            return b;
        }
        return text;
    }
}
