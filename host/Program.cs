/*
 * Console host for the game: Main starts the scenes with a save folder, then runs one command per
 * input line until end of input or "quit". Run splits a line into at most four words, acts on
 * objects found by path, and then advances a fixed number of frames so the effects settle before
 * the next command. Show prints the active object tree with label texts and sprite names.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

// The start: registers the scenes, loads scene 0, runs frames and reads commands (README).
public static class Program
{
    public static int Main(string[] args)
    {
        // The first argument is the save folder; without one, a folder under the system temp path
        // is used.
        string save = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "boat-runner-save");
        Scenes.Start(save);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Run(line.Trim(), Console.Out))
            {
                break;
            }
        }
        return 0;
    }

    // One command; false ends the session.
    public static bool Run(string command, TextWriter output)
    {
        // At most four parts, the last holding the rest, e.g. "send A/B SetName hello world" gives
        // "hello world" as words[3].
        string[] words = command.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            // A blank line runs no frames.
            return true;
        }
        switch (words[0])
        {
            case "quit":
                return false;
            case "show":
                output.Write(Show());
                break;
            case "shake":
                Engine.Shake();
                break;
            case "wait":
                Engine.RunSeconds(words.Length > 1 ? float.Parse(words[1]) : 1f);
                break;
            case "type":
                // Typing into an input: its value takes the text (a UIInput), else its label.
                GameObject field = words.Length > 2 ? GameObject.Find(words[1]) : null;
                // "type PATH" with no text also reports "no object", because the lookup needs a
                // text word.
                if (field == null)
                {
                    output.WriteLine("no object " + (words.Length > 1 ? words[1] : ""));
                    break;
                }
                // Text of two or more words is joined with one space, e.g. "type Root/Input hello
                // there" gives "hello there".
                string typed = words.Length > 3 ? words[2] + " " + words[3] : words[2];
                if (field.GetComponent<UIInput>() != null)
                {
                    field.GetComponent<UIInput>().value = typed;
                }
                else
                {
                    // Without a UIInput, the object must carry a UILabel.
                    field.GetComponent<UILabel>().text = typed;
                }
                break;
            case "click":
            case "send":
                GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
                if (target == null)
                {
                    output.WriteLine("no object " + (words.Length > 1 ? words[1] : ""));
                    break;
                }
                if (words[0] == "click")
                {
                    // OnClick is sent with no argument, and a missing receiver is ignored.
                    target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                }
                else if (words.Length > 3)
                {
                    // An argument that is an object's path passes the object (a button handler gets its button).
                    GameObject arg = words[3].Contains("/") ? GameObject.Find(words[3]) : null;
                    // When the path finds nothing, the raw text is passed, e.g. "send Root/Panel
                    // OnPick Root/Panel/Btn" passes the button if it exists.
                    target.SendMessage(words[2], arg != null ? (object)arg : words[3], SendMessageOptions.DontRequireReceiver);
                }
                else if (words.Length > 2)
                {
                    target.SendMessage(words[2], SendMessageOptions.DontRequireReceiver);
                }
                break;
            case "swipe":
                Vector2 swipe = SwipeDelta(words.Length > 1 ? words[1] : "");
                if (swipe == Vector2.zero)
                {
                    output.WriteLine("swipe left|right|up|down");
                    // Usage errors return before the settle frames run.
                    return true;
                }
                Input.Swipe(swipe.x, swipe.y);
                break;
            case "touch":
                float x, y;
                if (words.Length < 3 || !float.TryParse(words[1], out x) || !float.TryParse(words[2], out y))
                {
                    output.WriteLine("touch X Y");
                    return true;
                }
                Input.Tap(x, y);
                break;
            default:
                output.WriteLine("commands: show, click PATH, send PATH METHOD [ARG], type PATH TEXT, swipe left|right|up|down, touch X Y, shake, wait SECONDS, quit");
                // Unknown commands print help and run no frames.
                return true;
        }
        // Each handled command advances Settle (5) frames.
        Engine.RunFrames(Settle);
        return true;
    }

    const int Settle = 5;

    // A swipe across a fifth of the screen in that direction.
    static Vector2 SwipeDelta(string direction)
    {
        // Both axes use a fifth of the screen height; e.g. height 1000 gives 200 pixels.
        float d = Screen.height / 5f;
        switch (direction)
        {
            case "left": return new Vector2(-d, 0f);
            case "right": return new Vector2(d, 0f);
            case "up": return new Vector2(0f, d);
            case "down": return new Vector2(0f, -d);
            default: return Vector2.zero;
        }
    }

    // The active objects under the UI root, with each label's text and sprite's name: the screen.
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        if (UIManager.instance != null)
        {
            // When the UI root exists, only its tree is printed, whatever its active state.
            Show(UIManager.instance.transform, 0, sb);
            return sb.ToString();
        }
        foreach (GameObject root in Engine.Roots)
        {
            if (root != null && root.activeSelf)
            {
                Show(root.transform, 0, sb);
            }
        }
        return sb.ToString();
    }

    static void Show(Transform t, int depth, StringBuilder sb)
    {
        // Each line is indented two spaces per level, e.g. "  Title  "Hi"  [bg]"; newlines in
        // label text are escaped so that each object stays on one line.
        sb.Append(' ', depth * 2).Append(t.name);
        UILabel label = t.GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(label.text))
        {
            sb.Append("  \"").Append(label.text.Replace("\n", "\\n")).Append('"');
        }
        UISprite sprite = t.GetComponent<UISprite>();
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
        {
            sb.Append("  [").Append(sprite.spriteName).Append(']');
        }
        sb.AppendLine();
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            // Inactive children are skipped together with their whole subtrees.
            if (child.gameObject.activeSelf)
            {
                Show(child, depth + 1, sb);
            }
        }
    }
}
