// Plays the Unity player's part: loads the first scene, then reads commands from standard input, a line
// each, and answers on standard output. An optional seed as the argument replays a board.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // Seeds before any scene is built, so every Random draw from Splash on follows from that
        // one integer; a non-numeric argument makes int.Parse throw before anything loads.
        if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
        Scenes.Register();
        Engine.Load(Scenes.First);
        // Runs until ReadLine returns null at the end of input; time moves only inside a frames
        // command, so press, click and key all act between frames.
        for (string line; (line = Console.ReadLine()) != null;) Commands.Run(line);
    }
}

public static class Commands
{
    public static void Run(string line)
    {
        // Runs of spaces give no empty words; a blank line leaves the array empty, FirstOrDefault
        // gives null and the null case does nothing.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (word.FirstOrDefault())
        {
            case null: break;
            case "frames":
                // Counts down from the given number: frames 3 runs three frames, and frames 0 or a
                // negative count runs none.
                for (int i = int.Parse(word[1]); i > 0; i--) Engine.Frame();
                break;
            case "press": Pointer(word, true, p => p.mousebuttondown()); break;
            case "drag": Pointer(word, true, p => p.mousedrag()); break;
            case "release": Pointer(word, false, p => p.mousebuttonup()); break;
            case "click":
                // Nothing happens when no object has that name, when it has no Button, or when the
                // button is not interactable.
                Button button = GameObject.Find(word[1])?.GetComponent<Button>();
                if (button != null && button.interactable) button.onClick.Invoke();
                break;
            case "key": Input.PressKey(Enum.Parse<KeyCode>(word[1])); break;
            case "screen":
                Screen.width = int.Parse(word[1]);
                Screen.height = int.Parse(word[2]);
                break;
            case "show": Show(); break;
            default: Engine.Out.WriteLine("commands: frames N, press X Y, drag X Y, release X Y, click NAME, key Escape, screen W H, show"); break;
        }
    }

    /// <summary>The play area's event trigger: the pointer is set first, then C_Player's handler runs.</summary>
    static void Pointer(string[] word, bool down, Action<C_Player> handler)
    {
        Input.mousePosition = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0);
        Input.SetMouseButton(down);
        // With no player instance, the command only updates Input.
        if (C_Player.instance != null) handler(C_Player.instance);
    }

    /// <summary>Screen pixels, as press, drag and release take them.</summary>
    public static Vector2 OnScreen(Component c) => Camera.main.WorldToScreenPoint(c.transform.position);

    static void Show()
    {
        var o = Engine.Out;
        o.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>()) o.WriteLine($"text {text.name}: {text.text}");
        foreach (string panel in new[] { "losePanel", "pausePanel" })
            if (GameObject.Find(panel) != null) o.WriteLine("panel " + panel);
        if (C_Player.instance == null) return;
        Vector2 at = OnScreen(C_Player.instance);
        o.WriteLine($"player {C_Player.instance.image.sprite.name}, next {C_NextBall.instance.image.sprite.name}, at {at.x:0},{at.y:0}");
        // Enemies and fired balls are merged and grouped by their screen y rounded to a whole
        // pixel. Rows print from the highest y down, and each row prints from left to right; balls
        // at y 1519.6 and 1520.4 both land in row 1520.
        var balls = UnityEngine.Object.FindObjectsOfType<Enemy>().Cast<Component>().Concat(UnityEngine.Object.FindObjectsOfType<CloneBall>())
            .Select(b => (b.tag, at: OnScreen(b))).GroupBy(b => MathF.Round(b.at.y)).OrderByDescending(row => row.Key);
        foreach (var row in balls)
            o.WriteLine($"row {row.Key}: " + string.Join(" ", row.OrderBy(b => b.at.x).Select(b => $"{b.tag}@{b.at.x:0}")));
    }
}
