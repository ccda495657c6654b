// The start: launches the game's scene on the engine stand-in and plays it from typed commands, one
// a line, printing after each what the screen would show.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Launch must run before Do or Screen, since it sets the Scene fields they read. Each command
/// advances whole frames, so Screen always reports the state at a frame's end.
/// </summary>
public static class Host
{
    public const string Commands = "commands: run N (frames of 1/60 s), drag N (pixels), tap, ring 0.75, ring 1, ring 1.5, pause, resume, vibration, sound, shop, globes, backgrounds, draw, video, item N, close, restart";

    /// <summary>Each button by command, with what it calls in the scene.</summary>
    static readonly Dictionary<string, (string name, Action click)> Buttons = new Dictionary<string, (string, Action)>
    {
        // Keys are matched against the typed line with its spaces collapsed, so "ring   1" also
        // clicks Ring 1. The name is what Click looks for before calling.
        ["tap"] = ("TapToStartButton", () => Scene.canvas.StartPlaying()),
        ["ring 0.75"] = ("Ring 0.75", () => Scene.canvas.SpawnTheRightRing(0.75f)),
        ["ring 1"] = ("Ring 1", () => Scene.canvas.SpawnTheRightRing(1f)),
        ["ring 1.5"] = ("Ring 1.5", () => Scene.canvas.SpawnTheRightRing(1.5f)),
        ["pause"] = ("PauseButton", () => Scene.pause.PauseGame()),
        ["resume"] = ("ResumeButton", () => Scene.pause.UnPauseGame()),
        ["vibration"] = ("VibrationButton", () => Scene.settings.vibBtnClicked()),
        ["sound"] = ("SoundButton", () => Scene.settings.soundBtnClicked()),
        ["shop"] = ("ShopButton", () => Scene.shop.gameObject.SetActive(true)),
        ["globes"] = ("GlobesTab", () => Scene.shop.GlobeBtClick()),
        ["backgrounds"] = ("BackgroundsTab", () => Scene.shop.BGBtClick()),
        ["draw"] = ("DrawButton", () => Scene.shop.LuckDraw()),
        ["video"] = ("VideoButton", () => Scene.shop.WatchVideo()),
        ["close"] = ("CloseButton", () => Scene.shop.CloseThis()),
        // The scene loads at the end of the click's frame; what the screen shows comes after the next.
        ["restart"] = ("RestartButton", () => { GameManager.Instance.Restart(); Engine.Frame(); }),
    };

    /// <summary>
    /// Screen lists each of these that GameObject.Find sees, in this order. A panel under an
    /// inactive parent is left out, as Globes is while the Shop is closed.
    /// </summary>
    static readonly string[] Panels = { "Title", "TapToStartButton", "SettingsButtons", "PauseButton", "PauseCanvas", "Shop", "Globes", "Backgrounds", "DrawButton", "VideoButton", "Perfect", "GameOver" };

    /// <summary>
    /// Reset clears objects and queued work left from any earlier launch before the scene is built
    /// afresh.
    /// </summary>
    public static void Launch()
    {
        Engine.Reset();
        // Registering Build as scene 0 lets GameManager.Restart's LoadScene(0) rebuild this same
        // scene at the end of the click's frame.
        SceneManager.scenes[0] = Scene.Build;
        Engine.Load(Scene.Build);
        // This frame runs each Start and the first Update, which writes the score and star texts
        // that the first Screen reads.
        Engine.Frame();
    }

    /// <summary>Runs one command; says what went wrong, or nothing.</summary>
    public static string Do(string line)
    {
        // "  run  5 " gives the words run and 5. An empty line gives no words and ends as "unknown
        // command: " with nothing after it.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = string.Join(" ", words);
        // Button commands are tried first, so "ring 1" is a click and never reaches the number
        // parsing below.
        if (Buttons.TryGetValue(command, out var button))
            return Click(button.name, button.click);
        // Every other command is one word and an integer, which may be negative: "run -3" runs no
        // frames, while "drag -100" drags left.
        if (words.Length != 2 || !int.TryParse(words[1], out int n))
            return "unknown command: " + command;
        switch (words[0])
        {
            case "run":
                for (int i = 0; i < n; i++) Engine.Frame();
                return "";
            case "drag":
                Drag(n);
                return "";
            case "item":
                // The list is picked by the Globes panel's own flag, not by what is on screen.
                // With the shop closed, Click then reports the item as not on screen.
                List<GameObject> items = Scene.shop.globeFill.activeSelf ? Scene.shop.totalGlobeList : Scene.shop.totalBgList;
                if (n < 0 || n >= items.Count) return "no item " + n;
                // The click skips pointer hit-testing and calls the item's EventTrigger directly,
                // with an empty event.
                return Click(items[n].name, () => items[n].GetComponent<EventTrigger>().OnPointerClick(new PointerEventData()));
        }
        return "unknown command: " + command;
    }

    /// <summary>A click in one frame, on a button that is on screen.</summary>
    static string Click(string name, Action click)
    {
        // A name that no active object carries gives a message, calls nothing and runs no frame.
        if (GameObject.Find(name) == null) return name + " is not on screen";
        click();
        Engine.Frame();
        return "";
    }

    /// <summary>Press, move right by the pixels (left if negative) and release, over six frames.</summary>
    static void Drag(int pixels)
    {
        Input.mousePosition = new Vector3(540, 960, 0);
        Input.buttonDown = Input.buttonHeld = true;
        Engine.Frame();
        // Clearing the down flag after the first frame keeps GetMouseButtonDown true for that
        // frame only, while GetMouseButton stays true through the moves.
        Input.buttonDown = false;
        for (int step = 1; step <= 4; step++)
        {
            // The move comes in four equal steps: a drag of 100 puts the pointer at x 565, 590,
            // 615 and 640.
            Input.mousePosition = new Vector3(540 + pixels * step / 4f, 960, 0);
            Engine.Frame();
        }
        Input.buttonHeld = false;
        Engine.Frame();
    }

    /// <summary>The angle about the flight's axis at which the ball would stand at this point.</summary>
    public static int Angle(Vector3 point) => (int)Math.Round(Math.Atan2(-point.x, point.y) * 180 / Math.PI + 360) % 360;

    public static string Screen()
    {
        GameShop shop = Scene.shop;
        Transform rewarded = shop.tips.transform.Find("Rewarded");
        // Shows "-" whenever Tips is not shown, which includes the whole shop being closed.
        // Otherwise an active Rewarded child is named by its star sprite, else the Unlocked text
        // is shown.
        string tip = !shop.tips.activeInHierarchy ? "-" : rewarded.gameObject.activeSelf
            ? "rewarded " + rewarded.Find("starsBg").GetComponent<Image>().sprite.name
            : shop.tips.transform.Find("Unlocked").GetComponent<Text>().text;
        // This is the newest child of RingSpawnPoint. With none, the size prints empty and is
        // marked hidden.
        Transform ring = Scene.ringSpawnPoint.transform.Cast<Transform>().LastOrDefault();
        PlayerScript player = Scene.player.GetComponent<PlayerScript>();
        GameObject front = Scene.hurdles.hurdlesGenerated.FirstOrDefault();
        // Each colour group prints its colour and the angles of its first and last segment. For
        // segments standing at 0, 30 and 60 degrees, that is "red 0-60".
        string next = front == null ? "none" : $"at z {front.transform.position.z:0.0}: " + string.Join(", ",
            front.GetComponent<Hurdle>().typeofhurdles.Select(group => ColorOf(group.parts[0]) + " " + Angle(group.parts[0].transform.position) + "-" + Angle(group.parts.Last().transform.position)));
        // The music state comes from the AudioSource on "Audio", which Find sees only while that
        // object is active.
        return $"score {GameManager.Instance.scoreText.text} | stars {Scene.stars.GetComponent<Text>().text} at y {Scene.stars.transform.localPosition.y} | speed {player.speedTxt.text} | tip {tip}\n"
            + $"on screen: {string.Join(", ", Panels.Where(name => GameObject.Find(name) != null))}; ring size {ring?.localScale.x}{(ring != null && ring.gameObject.activeSelf ? "" : " (hidden)")}\n"
            + $"settings {Scene.vibrationImage.sprite.name}, {Scene.soundImage.sprite.name}, music {(GameObject.Find("Audio").GetComponent<AudioSource>().isPlaying ? "playing" : "stopped")}\n"
            + $"ball {Scene.ColorNames[player.type]} at {Angle(Scene.ball.transform.position)}, z {Scene.player.transform.position.z:0.0}, {Scene.ball.GetComponent<MeshFilter>().mesh.name}\n"
            + $"next ring {next}";
    }

    /// <summary>
    /// typeofhurdle indexes ColorNames, so 0 to 3 read as red, yellow, green and blue.
    /// </summary>
    static string ColorOf(GameObject segment) => Scene.ColorNames[segment.GetComponent<ColorSetter>().typeofhurdle];
}

public static class Program
{
    /// <summary>
    /// After the command list and the first screen, lines are handled until input ends. A message
    /// is printed only when Do returns one, and the screen after every line, unknown commands
    /// included.
    /// </summary>
    public static void Main()
    {
        Host.Launch();
        Console.WriteLine(Host.Commands);
        Console.WriteLine(Host.Screen());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            string said = Host.Do(line);
            if (said != "") Console.WriteLine(said);
            Console.WriteLine(Host.Screen());
        }
    }
}
