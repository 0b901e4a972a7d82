// The start: does the Unity player's part for PinAway. It builds the scenes, runs frames of 0.02 s, turns the
// commands typed on standard input into keyboard, stick and pointer input, and prints a status line after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace PinAway.Host
{
    static class Program
    {
        /// <summary>
        /// Printed in place of a status line whenever Run turns a line down.
        /// </summary>
        const string Usage = "usage: wait SECONDS | press space|escape | move X Y | click NAME | hover NAME";
        /// <summary>
        /// Set by Application.quitting. Once it is true, the input loop stops reading and Frames
        /// stops before its count is done.
        /// </summary>
        static bool quit;

        static void Main(string[] args)
        {
            // Status lines format numbers through string interpolation, which uses the current
            // culture, so this keeps the decimal point a dot.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Scenes.Register();
            Application.quitting += () => quit = true;
            // The first argument, if given, is the build index of the starting scene; a
            // non-numeric one makes int.Parse throw.
            SceneManager.LoadSceneAsync(args.Length > 0 ? int.Parse(args[0]) : ScenesConstants.MainMenu);
            Frames(1);
            Console.WriteLine(Scenes.Status());
            // Runs until standard input ends or the game quits. A blank line splits into no words,
            // so Run answers it with the usage text.
            for (string line; !quit && (line = Console.ReadLine()) != null;)
                Console.WriteLine(Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) ? Scenes.Status() : Usage);
        }

        static bool Run(string[] words)
        {
            float x = 0, y = 0;
            switch (words.FirstOrDefault())
            {
                case "wait" when words.Length == 2 && Number(words[1], out x) && x >= 0:
                    // Seconds become whole frames: with frames of 0.02 s, wait 1 runs 50 frames
                    // and wait 0.1 runs 5.
                    Frames((int)Math.Round(x / StandIn.FrameTime));
                    return true;
                case "press" when words.Length == 2 && (words[1] == "space" || words[1] == "escape"):
                    // The key is held for exactly one frame, and its release is sent without a
                    // frame, so its canceled handlers run before the status line.
                    StandIn.SetControl("<Keyboard>/" + words[1], 1f);
                    Frames(1);
                    StandIn.SetControl("<Keyboard>/" + words[1], 0f);
                    return true;
                case "move" when words.Length == 3 && Number(words[1], out x) && Number(words[2], out y):
                    // The stick keeps this value through later frames until the next move; move 0
                    // 0 counts as a release.
                    StandIn.SetControl("<Gamepad>/leftStick", new Vector2(x, y));
                    break;
                case "click" when words.Length == 2:
                case "hover" when words.Length == 2:
                    Point(words[1], words[0] == "click");
                    break;
                default:
                    return false;
            }
            Frames(1);
            return true;
        }

        /// <summary>
        /// NumberStyles.Float accepts forms such as 1e2; NaN and infinities are rejected.
        /// </summary>
        static bool Number(string word, out float value) =>
            float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && float.IsFinite(value);

        static void Frames(int count)
        {
            for (var frame = 0; frame < count && !quit; frame++)
                StandIn.RunFrame();
        }

        // Pointer events go to the active object of that name, unless a CanvasGroup above it blocks no raycasts.
        static void Point(string name, bool click)
        {
            // When names repeat, the first match wins; FindObjectsOfType skips inactive objects.
            var target = Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.gameObject.name == name && Reachable(t));
            if (target == null)
            {
                Console.WriteLine($"nothing named {name} to point at");
                return;
            }
            // Every handler on the target gets the event, and one that throws is logged while the
            // rest still run.
            foreach (var handler in target.gameObject.GetComponents<IEventSystemHandler>())
            {
                try
                {
                    if (click && handler is IPointerClickHandler clicked)
                        clicked.OnPointerClick(new PointerEventData(null));
                    else if (!click && handler is IPointerEnterHandler entered)
                        entered.OnPointerEnter(new PointerEventData(null));
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        /// <summary>
        /// Walks up to the root. An object with no CanvasGroup passes, so only a group with
        /// blocksRaycasts off, on the object or on any ancestor, makes it unreachable.
        /// </summary>
        static bool Reachable(Transform t) => t == null || (t.GetComponent<CanvasGroup>()?.blocksRaycasts ?? true) && Reachable(t.parent);
    }
}
