/*
 * Console driver for the game. Main boots the engine, then feeds each input line to Execute until
 * the engine quits or input ends. Execute maps a command's first word to engine actions: waiting,
 * sending a message to an object, pressing a key, swiping, setting a slider, printing or quitting.
 * Find and Path share one naming scheme, so a path that show prints can be passed back to call,
 * set or show. Boot must run before any command.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra.Player
{
    /// <summary>
    /// The start: plays the Unity player's part. It registers the Main scene, boots with
    /// GameStartManager, then turns typed commands into frames, key presses, swipes and button calls.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Boot();
            string line;
            // Stops either on end of input or once the engine has quit, for example after a quit
            // command.
            while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
                Execute(line, Console.Out);
            // End of input still quits the application unless a command already did.
            if (!Engine.HasQuit)
                Application.Quit();
        }

        public static void Boot()
        {
            Engine.RegisterScene("Main", MainScene.Build);
            // Only the Boot scene is loaded here. Its one object carries a GameStartManager.
            Engine.RegisterScene("Boot", () => new GameObject("GameStartManager").AddComponent<GameStartManager>());
            Engine.LoadScene("Boot");
            // One frame runs so the boot object gets to run before the first command.
            Engine.Step();
        }

        /// <summary>Runs one command line; a command that names nothing prints an error line.</summary>
        public static void Execute(string line, TextWriter output)
        {
            // Words are split on spaces and tabs with empty entries dropped, so a blank or
            // whitespace-only line does nothing.
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return;
            // Any failure is printed as an "error:" line and the loop goes on. This includes a
            // missing word, a number or key that fails to parse, or a name that Find cannot
            // resolve.
            try
            {
                switch (words[0])
                {
                    case "wait":
                        // Seconds parsed with the invariant culture, so "0.5" works whatever the
                        // system locale.
                        Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                        break;
                    case "call":
                        // Form: call object method [argument]. An argument starting with "@" is
                        // looked up as an asset.
                        object argument = words.Length > 3 ? Argument(words[3]) : null;
                        Find(words[1]).SendMessage(words[2], argument);
                        break;
                    case "key":
                        Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                        // The key press gets one frame to be seen.
                        Engine.Step();
                        break;
                    case "swipe":
                        Swipe(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                        break;
                    case "set":
                        Slider slider = Find(words[1]).GetComponent<Slider>() ?? throw new ArgumentException("no slider on " + words[1]);
                        // Clamped to 0 to 1, so "set AudioSlider 1.7" sets 1.
                        slider.value = Math.Clamp(float.Parse(words[2], CultureInfo.InvariantCulture), 0, 1);
                        break;
                    case "show":
                        // Without a name, show prints the whole scene.
                        Show(words.Length > 1 ? Find(words[1]) : null, output);
                        break;
                    case "quit":
                        Application.Quit();
                        break;
                    default:
                        throw new ArgumentException("unknown command " + words[0]);
                }
            }
            catch (Exception e)
            {
                output.WriteLine("error: " + e.Message);
            }
        }

        private static object Argument(string word)
        {
            if (!word.StartsWith("@"))
                return word;
            return Engine.FindAsset(word.Substring(1), typeof(ScriptableObject)) ?? throw new ArgumentException("no asset " + word);
        }

        /// <summary>
        /// A scene object by name or path, as show prints it; otherwise "[n]" after a name picks its
        /// n-th match, counting from 0.
        /// </summary>
        public static GameObject Find(string name)
        {
            List<GameObject> objects = Engine.SceneObjects.ToList();
            // Matches either the full path or a path ending in "/" plus the name. For example,
            // "Description" finds "TutorialManager/DescriptionPanel/Description". The first match
            // in SceneObjects order wins.
            GameObject found = objects.FirstOrDefault(go => Path(go) == name || Path(go).EndsWith("/" + name));
            int open = name.LastIndexOf('[');
            // Fallback for a name with "[n]" that matches no path: "Frame[1]" picks the second
            // object whose name is exactly "Frame". A bracket at position 0 is not treated as an
            // index.
            if (found == null && open > 0 && name.EndsWith("]"))
                found = objects.Where(go => go.name == name.Substring(0, open)).ElementAtOrDefault(int.Parse(name.Substring(open + 1, name.Length - open - 2)));
            return found ?? throw new ArgumentException("no object " + name);
        }

        /// <summary>The names from the root down; "[n]" marks the n-th of siblings of the same name.</summary>
        public static string Path(GameObject go)
        {
            Transform parent = go.transform.parent;
            // A root object is compared with all root objects of the same name, and a child only
            // with its parent's children.
            List<GameObject> siblings = parent == null
                ? Engine.SceneObjects.Where(o => o.transform.parent == null && o.name == go.name).ToList()
                : Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).gameObject).Where(o => o.name == go.name).ToList();
            // An index is added only when names repeat. Two sibling "Frame" objects become
            // "Frame[0]" and "Frame[1]", while a lone one stays "Frame".
            string own = siblings.Count > 1 ? go.name + "[" + siblings.IndexOf(go) + "]" : go.name;
            return parent == null ? own : Path(parent.gameObject) + "/" + own;
        }

        private static void Swipe(float dx, float dy)
        {
            // Starts at the screen centre and moves by dx, dy. Began, Moved and Ended each get
            // their own frame, and the touch is cleared afterwards so it does not carry into later
            // frames.
            Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
            Input.SetTouch(TouchPhase.Began, centre);
            Engine.Step();
            Input.SetTouch(TouchPhase.Moved, centre + new Vector2(dx, dy));
            Engine.Step();
            Input.SetTouch(TouchPhase.Ended, centre + new Vector2(dx, dy));
            Engine.Step();
            Input.Clear();
        }

        /// <summary>
        /// Each active object that shows something: a text, a button's state and sprite, an image, a
        /// slider, a fade, or a position or scale away from rest.
        /// </summary>
        private static void Show(GameObject root, TextWriter output)
        {
            // Only objects active in the hierarchy are listed, and the root itself counts as under
            // itself.
            foreach (GameObject go in Engine.SceneObjects.Where(go => go.activeInHierarchy && Under(go, root)))
            {
                List<string> shown = new List<string>();
                Text text = go.GetComponent<Text>();
                if (text != null)
                    shown.Add("\"" + text.text + "\"" + Alpha(text));
                Selectable selectable = go.GetComponent<Selectable>();
                if (selectable != null)
                    shown.Add(selectable.interactable ? "on" : "off");
                Slider slider = go.GetComponent<Slider>();
                if (slider != null)
                    shown.Add("value " + Figure(slider.value));
                Image image = go.GetComponent<Image>();
                // An Image on a button is printed only when it has a sprite. A plain Image is
                // printed as "none" when it has no sprite.
                if (image != null && (selectable == null || image.sprite != null))
                    shown.Add("image " + (image.sprite == null ? "none" : image.sprite.name)
                        + (image.fillAmount < 1 ? " fill " + Figure(image.fillAmount) : "") + Alpha(image));
                Vector3 position = go.transform.localPosition;
                // Only x and y are checked, and for scale only x.
                if (position.x != 0 || position.y != 0)
                    shown.Add("at " + Figure(position.x) + "," + Figure(position.y));
                if (go.transform.localScale.x != 1)
                    shown.Add("scale " + Figure(go.transform.localScale.x));
                // Objects with nothing to show are skipped. For example, the options slider prints
                // "UIOptionsPanel/AudioSlider: on value 1.00", since a Slider is also a
                // Selectable.
                if (shown.Count > 0)
                    output.WriteLine(Path(go) + ": " + string.Join(" ", shown));
            }
        }

        private static string Alpha(Graphic graphic)
        {
            return graphic.color.a < 1 ? " alpha " + Figure(graphic.color.a) : "";
        }

        private static string Figure(float value)
        {
            // Two decimals with the invariant culture, so 0.5 prints "0.50".
            return value.ToString("0.00", CultureInfo.InvariantCulture);
        }

        private static bool Under(GameObject go, GameObject root)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                if (root == null || t.gameObject == root)
                    return true;
            return false;
        }
    }
}
