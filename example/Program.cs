// The start: turns commands read one a line (see the README) into taps and button presses, and
// prints one status line after each.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Invariant culture makes "wait 1.5" parse with a dot, and makes the F2 numbers in status
        // lines print with dots, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // This must be set before Load, because Load calls build straight away; a null delegate
        // there would throw.
        Engine.build = Scenes.Build;
        Engine.Load("Title");
        Status();
        // The loop stops at end of input (ReadLine gives null) or once Application.Quit has set
        // Engine.quit. The third clause prints a status after every line, unknown commands
        // included.
        for (string line; !Engine.quit && (line = System.Console.ReadLine()) != null; Status())
        {
            // Split always gives at least one word, so word[0] exists; an empty line gives "",
            // which falls through to the button lookup and is reported.
            string[] word = line.Trim().Split(' ');
            // This is looked up before matching, so "attack" and "release" only act in a scene
            // that has TouchControls; elsewhere they fall through to the button lookup.
            var touch = Object.FindObjectOfType<TouchControls>();
            if (word[0] == "tap" || word[0] == "space")
            {
                Engine.Frame(tap: word[0] == "tap", space: word[0] == "space");
            }
            else if (word[0] == "wait" && float.TryParse(word.Last(), out float seconds))
            {
                Engine.Run(seconds);
            }
            else if (word[0] == "attack" && touch != null)
            {
                touch.AButton();
                Engine.Frame();
            }
            else if (word[0] == "release" && touch != null)
            {
                touch.Aunpressed();
                // The release frame is a tap over the UI; the jump test shows such a tap leaves
                // the bunny on the ground.
                Engine.Frame(tap: true, overUI: true);
            }
            else if (!Scenes.Press(line.Trim()))
            {
                System.Console.WriteLine("no such command here: " + line);
            }
        }
    }

    static void Status()
    {
        string player = "none";
        var bunny = Object.FindObjectOfType<BunnyController>();
        if (bunny != null)
        {
            Vector3 at = bunny.transform.position;
            // Each name keeps its leading space and is appended only when its Animator bool is
            // true, e.g. " bunnyhurt".
            string bools = string.Concat(new[] { " bunnyhurt", " marepoto" }.Where(b => bunny.GetComponent<Animator>().GetBool(b.Trim())));
            player = $"{bunny.gameObject.name} at ({at.x:F2}, {at.y:F2}) vy {bunny.GetComponent<Rigidbody2D>().velocity.y:F2}{bools}";
        }
        string texts = string.Join(" | ", Object.FindObjectsOfType<Text>().Select(t => t.text));
        // Scene objects are counted by name, e.g. "enemy(Clone) 2"; prefabs are outside
        // Engine.objects and never counted.
        string objects = string.Join(", ", Object.FindObjectsOfType<Transform>().GroupBy(t => t.gameObject.name).Select(g => g.Key + " " + g.Count()));
        System.Console.WriteLine($"[{Engine.scene} {Time.time:F2}s] texts: {texts}; player: {player}; sounds: {string.Join(" ", Engine.played)}; objects: {objects}");
        // Clearing here makes each status list only the sounds played since the previous one.
        Engine.played.Clear();
    }
}
