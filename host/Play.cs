using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part of a renderer and a mouse, a plain stand-in: turns a typed line into a click,
/// a hover or a leave, runs the frames and prints what is on the screen.
/// </summary>
public static class Play
{
    public const float Frame = 1f / 60f;
    // Long enough for a fade to black, the 1.5 s before a scene load and the next fade to clear.
    public const float RunOn = 4f;

    // Starts the program afresh on the title screen.
    public static string Start()
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("TitleScreen");
        Frames(RunOn);
        return Screen();
    }

    // Acts on one typed line, runs one frame and prints the screen, then runs the game on and
    // prints it again where a scene loaded.
    public static string Command(string line)
    {
        string scene = SceneManager.GetActiveScene().name;
        string answer = Act(line);
        if (answer != null)
            return answer + "\n";
        Frames(Frame);
        string screen = Screen();
        if (Application.quitRequested)
            return screen;
        Frames(RunOn);
        return SceneManager.GetActiveScene().name == scene ? screen : screen + Screen();
    }

    // "NAME" clicks that shown button, "hover NAME" and "leave NAME" send the pointer's enter and
    // exit to that shown object. Gives a one-line answer, and does nothing, where there is none.
    public static string Act(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        bool pointer = words.Length == 2 && (words[0] == "hover" || words[0] == "leave");
        string name = pointer ? words[1] : line.Trim();
        GameObject target = GameObject.Find(name);
        Button button = target?.GetComponent<Button>();
        if (target == null || (!pointer && button == null))
            return "Nothing named \"" + name + "\" is shown to " + (pointer ? words[0] : "click") + ".";
        if (!pointer)
            button.onClick.Invoke();
        else if (words[0] == "hover")
            target.GetComponent<IPointerEnterHandler>()?.OnPointerEnter(new PointerEventData());
        else
            target.GetComponent<IPointerExitHandler>()?.OnPointerExit(new PointerEventData());
        return null;
    }

    public static void Frames(float seconds)
    {
        for (float run = 0; run < seconds; run += Frame)
            Engine.RunFrame(Frame);
    }

    // The scene's name, then each shown Text, Image and AudioSource: its object's name, the text,
    // the sprite, the colour and the volume.
    public static string Screen()
    {
        var screen = new StringBuilder("== " + SceneManager.GetActiveScene().name + " ==\n");
        foreach (Behaviour part in Object.FindObjectsOfType<Behaviour>())
        {
            string shown = part switch
            {
                Text text => "\"" + text.text + "\" " + ColorName(text.color),
                Image image => "[" + image.sprite?.name + "] " + ColorName(image.color),
                AudioSource sound => "volume " + sound.volume.ToString("0.###", CultureInfo.InvariantCulture),
                _ => null
            };
            if (shown != null && part.enabled)
                screen.AppendLine(part.gameObject.name + ": " + shown);
        }
        return screen.ToString();
    }

    private static string ColorName(Color color)
    {
        if (color.Equals(Color.white)) return "white";
        if (color.Equals(Color.grey)) return "grey";
        if (color.Equals(Color.yellow)) return "yellow";
        if (color.Equals(Color.black)) return "black";
        if (color.Equals(Color.clear)) return "clear";
        return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", color.r, color.g, color.b, color.a);
    }
}
