// Plays the device: loads the "menu" scene, then reads device lines from standard input, running
// frames between them. See README.md for the lines it takes.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Seconds of frames run once after the menu scene loads and after each device line except
    /// wait, look and an empty line, so each action's effects settle before the next line is read.
    /// </summary>
    const float Step = 0.1f;

    public static void Main()
    {
        // Registering first gives Host the menu scene that LoadScene names below, along with every
        // Resources entry the scripts load.
        Scenes.Register();
        SceneManager.LoadScene("menu");
        Host.Run(Step);
        // Lines are read and trimmed until standard input ends, when ReadLine gives null.
        string line;
        while ((line = Console.ReadLine()) != null) Device(line.Trim());
    }

    public static void Device(string line)
    {
        // The line is split at the first space only, so a label with spaces stays whole in rest:
        // "click Play again" gives the word "click" and rest "Play again".
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
                // A button matches by its name, by its name plus "(Clone)" as on instantiated
                // copies, or by any Text beneath it that reads rest. LastOrDefault takes the last
                // match in Host.Scene order.
                GameObject target = Host.Scene().LastOrDefault(g => g.GetComponent<Button>() != null &&
                    (g.name == rest || g.name == rest + "(Clone)" || g.GetComponentsInChildren<Text>().Any(t => t.text == rest)));
                if (target == null) Console.WriteLine("no button " + rest);
                else Host.Click(target);
                break;
            case "press": Host.Mouse(Point(rest), true); break;
            // The button state carries over from the last press or release, so a move between them
            // drags.
            case "move": Host.Mouse(Point(rest), Input.GetMouseButton(0)); break;
            // Release happens where the pointer last was, so it takes no point.
            case "release": Host.Mouse(Input.mousePosition, false); break;
            // wait returns before the Step run at the end, so only the given seconds pass.
            case "wait": Host.Run(float.Parse(rest, CultureInfo.InvariantCulture)); return;
            case "look": Look(); return;
            case "": return;
            default: Console.WriteLine("unknown line " + line); return;
        }
        Host.Run(Step);
    }

    /// <summary>"X Y", or the name path of an active object, such as Word/a/Point3, for its centre.</summary>
    static Vector2 Point(string text)
    {
        string[] xy = text.Split(' ');
        // Two words whose first parses as a number are coordinates, so "10 20" gives (10, 20).
        // Anything else is an object path, and a lone name is a path of one element.
        if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
            return new Vector2(x, float.Parse(xy[1], CultureInfo.InvariantCulture));
        string[] path = text.Split('/');
        // Matching starts at the path's last element and walks up through the parents, so
        // Word/a/Point3 finds a Point3 under a under Word. Ancestors above Word are not checked.
        GameObject found = Host.Scene().FirstOrDefault(g => Matches(g.transform, path, path.Length - 1));
        if (found == null) Console.WriteLine("no object " + text);
        // An unknown path falls back to the current pointer position, so the action still happens
        // in place.
        return found == null ? Input.mousePosition : found.transform.position;
    }

    /// <summary>
    /// i below 0 means every element has matched. Running out of parents before that fails the
    /// match.
    /// </summary>
    static bool Matches(Transform t, string[] path, int i) =>
        i < 0 || t != null && (t.name == path[i] || t.name == path[i] + "(Clone)") && Matches(t.parent, path, i - 1);

    /// <summary>The screen: each active object with its position, text, colour and whether its button can be clicked.</summary>
    static void Look()
    {
        foreach (GameObject g in Host.Scene())
        {
            // Depth counts the ancestors, and each one indents the line by two spaces.
            int depth = 0;
            for (Transform t = g.transform.parent; t != null; t = t.parent) depth++;
            string text = g.GetComponent<Text>()?.text, line = new string(' ', depth * 2) + g.name + " " + g.transform.position;
            if (!string.IsNullOrEmpty(text)) line += " \"" + text + "\"";
            Sprite sprite = g.GetComponent<Image>()?.sprite;
            if (sprite != null) line += " sprite " + sprite.name;
            Graphic graphic = g.GetComponent<Graphic>();
            // The colour is printed only for an enabled Graphic.
            if (graphic != null && graphic.enabled) line += " " + graphic.color;
            Button button = g.GetComponent<Button>();
            if (button != null) line += button.interactable ? " [button]" : " [locked]";
            Console.WriteLine(line);
        }
    }
}
