/*
 * Turns one line of user input into Engine actions: the first word picks the command, and later
 * words are read as numbers, an object path or text. Click and type find their object through
 * Find, which goes from a root's name down a child path and yields only objects active in the
 * hierarchy. Show walks each root recursively and reports what is visible, with places in layout
 * pixels.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Host
{
    /// <summary>The user's commands: wait, click, type, tap, drag, pause, resume, quit and show.</summary>
    public static class Commands
    {
        /// <summary>Runs one command line; false once the app has quit.</summary>
        public static bool Run(string line)
        {
            var words = line.Trim().Split(' ');
            // Invariant culture makes 0.5 parse with a dot in any locale; a missing word or a
            // non-number throws out of Run.
            float N(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
            switch (words[0])
            {
                case "wait":
                    // Each frame counts as 0.02 seconds: wait 1 runs 50 frames, and a zero or
                    // negative time runs none.
                    for (int i = (int)Math.Round(N(1) / 0.02); i > 0; i--) Engine.Frame();
                    break;
                case "click":
                    // The frame before lets the scene update before the lookup, and the one after
                    // lets the click's effects run before the next command.
                    Engine.Frame();
                    var button = Find(words[1])?.GetComponent<UIButton>();
                    if (button == null) Engine.Report("no button shown at " + words[1]);
                    else button.OnClick();
                    Engine.Frame();
                    break;
                case "type":
                    Engine.Frame();
                    var input = Find(words[1])?.GetComponent<UIInput>();
                    if (input == null) Engine.Report("no input field shown at " + words[1]);
                    else input.value = string.Join(" ", words.Skip(2));
                    Engine.Frame();
                    break;
                case "tap":
                    Engine.Press(N(1), N(2));
                    Engine.Release();
                    break;
                case "drag":
                    Engine.Press(N(1), N(2));
                    // Ten equal steps from the first point to the second: drag 0 0 100 50 moves
                    // through 10,5 then 20,10, up to 100,50.
                    for (int i = 1; i <= 10; i++) Engine.DragTo(N(1) + (N(3) - N(1)) * i / 10, N(2) + (N(4) - N(2)) * i / 10);
                    Engine.Release();
                    break;
                case "pause":
                case "resume":
                    Engine.Pause(words[0] == "pause");
                    break;
                case "quit":
                    Engine.Quit();
                    return false;
                case "show":
                    foreach (var root in Engine.Roots.ToList()) Show(root.transform, root.name);
                    break;
                case "":
                    break;
                default:
                    Engine.Report("unknown command: " + words[0]);
                    break;
            }
            return true;
        }

        /// <summary>A shown object by its path from the scene's root object.</summary>
        static GameObject Find(string path)
        {
            // Only the first slash splits: Game/Camera/pauseBtn gives the root Game and the path
            // Camera/pauseBtn for Transform.Find.
            var parts = path.Split('/', 2);
            var root = Engine.Roots.FirstOrDefault(r => r.name == parts[0]);
            var found = parts.Length == 1 ? root?.transform : root?.transform.Find(parts[1]);
            return found && found.gameObject.activeInHierarchy ? found.gameObject : null;
        }

        /// <summary>The "screen": shown labels, sprites, input fields and cameras, and the Player's place.</summary>
        static void Show(Transform t, string path)
        {
            if (!t.gameObject.activeInHierarchy) return;
            // Multiplying by half the screen height undoes the root's 2 / Screen.height scale:
            // with a 1080-high screen, world y 0.5 shows as 270.
            var at = " at " + (Vector2)(t.position * (Screen.height / 2f));
            if (t.tag == "Player") Engine.Report($"{path}: Player" + at + " facing " + (Vector2)t.up);
            var label = t.GetComponent<UILabel>();
            if (label && label.enabled && label.alpha > 0) Engine.Report($"{path}: \"{label.text}\"" + at + (label.color == Color.red ? " (red)" : ""));
            var sprite = t.GetComponent<UISprite>();
            if (sprite && sprite.enabled) Engine.Report($"{path}: sprite {sprite.spriteName}" + at + (sprite.fillAmount < 1 ? $" filled {sprite.fillAmount:0.##}" : ""));
            var sprite2D = t.GetComponent<UI2DSprite>();
            if (sprite2D) Engine.Report($"{path}: {sprite2D.width} x {sprite2D.height}");
            var input = t.GetComponent<UIInput>();
            if (input) Engine.Report($"{path}: input \"{input.value}\"");
            var camera = t.GetComponent<Camera>();
            if (camera && camera.enabled) Engine.Report($"{path}: camera rect {camera.rect}" + at);
            foreach (Transform child in t) Show(child, path + "/" + child.name);
        }
    }
}
