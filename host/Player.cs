// The start: plays the Unity player's part. It creates the service objects once, keeping them across
// scene loads, loads Home, and runs the host's commands: click, set, touch, leave, wait, show, look
// and prefs, printing what each did. Each input command is followed by one frame, as input falls in
// a frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace PlayerHost
{
    /// <summary>
    /// Runs the game without a screen from text commands. The constructor opens the prefs file,
    /// registers Scenes.Build as the scene builder, and creates five service objects kept across
    /// scene loads. It then loads Home and runs one frame. Run splits each line into a command word
    /// and the rest, and dispatches on the word. The input commands find a live object by name and
    /// refuse, with a reason, when the player could not see or use it. Otherwise they act on it and
    /// then advance one frame. show, look and prefs only print state.
    /// </summary>
    public class Player
    {
        /// <summary>
        /// One frame advances 1/30 s, so "wait 2" runs 60 frames.
        /// </summary>
        public const int FramesPerSecond = 30;

        public Player(string prefsFile)
        {
            PlayerPrefs.Open(prefsFile);
            // This is registered before Build and LoadScene, so loading Home runs Scenes.Build.
            EngineLoop.SceneBuilder = Scenes.Build;
            EngineLoop.Build(() =>
            {
                Kept<AdsManager>();
                Kept<Purchaser>();
                Kept<PlayGameServicesHandler>();
                Kept<FacebookHandler>();
                // LanguageHandler must exist before Home is built, because HomeScene.BuildMenu
                // reads LanguageHandler.Instance to fill the language dropdown.
                Kept<LanguageHandler>();
            });
            EngineLoop.LoadScene("Home");
            Frame();
        }

        static void Kept<T>() where T : MonoBehaviour, new()
        {
            GameObject service = new GameObject(typeof(T).Name);
            service.AddComponent<T>();
            // DontDestroyOnLoad keeps the service object alive when a later scene replaces the
            // current one.
            UnityEngine.Object.DontDestroyOnLoad(service);
        }

        static void Frame()
        {
            EngineLoop.Frame(1f / FramesPerSecond);
        }

        public void Run(string line)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without being echoed.
            if (line.Length == 0 || line.StartsWith("#")) return;
            Console.WriteLine("> " + line);
            // The split is at the first space: "click Menu_Play_Click" gives the command click and
            // the rest Menu_Play_Click. A line with no space gives an empty rest.
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (command)
            {
                case "click": Click(rest); break;
                case "set": Set(rest); break;
                case "touch": Touch(rest, true); break;
                case "leave": Touch(rest, false); break;
                case "wait": Wait(rest); break;
                case "show": Show(); break;
                case "look": Look(rest); break;
                case "prefs": Prefs(); break;
                default: Console.WriteLine("unknown command: " + command); break;
            }
        }

        /// <summary>The live object of that name that has a T, active ones first.</summary>
        static T Find<T>(string name) where T : Component
        {
            // Only exact name matches that carry a T are considered. LINQ's OrderBy is stable, so
            // active objects come first while keeping their original order. The result is null
            // when nothing matches.
            return EngineLoop.Objects().Where(o => o.name == name && o.GetComponent<T>())
                .OrderBy(o => o.activeInHierarchy ? 0 : 1).Select(o => o.GetComponent<T>()).FirstOrDefault();
        }

        /// <summary>Why the player cannot see the object, or null when it is seen.</summary>
        static string Hidden(GameObject go)
        {
            // Walks from the object up to the root, and the first zero scale or disabled Canvas
            // found is the reason given. A scale of (0, 1, 1) is not Vector3.zero, so it passes.
            if (!go.activeInHierarchy) return "inactive";
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (t.localScale == Vector3.zero) return t == go.transform ? "scaled to zero" : "scaled to zero by " + t.name;
                Canvas canvas = t.GetComponent<Canvas>();
                if (canvas && !canvas.enabled) return "its canvas " + t.name + " is off";
            }
            return null;
        }

        static string Blocked(Selectable control)
        {
            // A visibility reason is reported before a non-interactable one.
            return Hidden(control.gameObject) ?? (control.interactable ? null : "not interactable");
        }

        void Click(string name)
        {
            Button button = Find<Button>(name);
            if (!button) { Console.WriteLine("no button named " + name); return; }
            string why = Blocked(button);
            if (why != null) { Console.WriteLine(name + ": nothing happens, " + why); return; }
            Console.WriteLine("clicked " + name);
            // Listeners are invoked directly, then one frame runs so the effects of the click take
            // place.
            button.onClick.Invoke();
            Frame();
        }

        void Set(string rest)
        {
            // The split is at the last space, so the number is the final word: "set gearSlider 2"
            // names gearSlider with the value 2.
            int space = rest.LastIndexOf(' ');
            string name = space < 0 ? rest : rest.Substring(0, space);
            if (space < 0 || !float.TryParse(rest.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
            {
                Console.WriteLine("set needs a name and a number");
                return;
            }
            // A slider of that name wins; a dropdown is looked up only when no slider matches.
            Selectable control = (Selectable)Find<Slider>(name) ?? Find<Dropdown>(name);
            if (!control) { Console.WriteLine("no slider or dropdown named " + name); return; }
            string why = Blocked(control);
            if (why != null) { Console.WriteLine(name + ": nothing happens, " + why); return; }
            Console.WriteLine(name + " set to " + value.ToString(CultureInfo.InvariantCulture));
            if (control is Slider slider) slider.value = value;
            else ((Dropdown)control).value = (int)value;
            Frame();
        }

        /// <summary>The player's car drives onto or off the trigger: every collider of the car takes part.</summary>
        void Touch(string name, bool begin)
        {
            Collider other = Find<Collider>(name);
            GameObject car = Scenes.PlayerCar == null ? null : Scenes.PlayerCar();
            // The trigger must be active. The message reports a missing car whenever there is no
            // car, and only otherwise blames the trigger name.
            if (!other || !other.gameObject.activeInHierarchy || !car) { Console.WriteLine("no " + (car ? "trigger named " + name : "car to drive")); return; }
            Console.WriteLine("the car " + (begin ? "touches " : "leaves ") + name);
            // Each collider of the car, including children such as a front sensor, gets its own
            // contact with the trigger.
            foreach (Collider body in Colliders(car.transform))
            {
                if (begin) EngineLoop.BeginContact(body.gameObject, other);
                else EngineLoop.EndContact(body.gameObject, other);
            }
            Frame();
        }

        /// <summary>
        /// Yields depth-first: this transform's own collider first, then each child's subtree in
        /// child order.
        /// </summary>
        static IEnumerable<Collider> Colliders(Transform t)
        {
            Collider own = t.GetComponent<Collider>();
            if (own) yield return own;
            for (int i = 0; i < t.childCount; i++)
            {
                foreach (Collider c in Colliders(t.GetChild(i))) yield return c;
            }
        }

        void Wait(string seconds)
        {
            if (!float.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out float s))
            {
                Console.WriteLine("wait needs seconds");
                return;
            }
            // The frame count is rounded with Math.Round's default round-half-to-even. 0.5 s gives
            // 15 frames, 0.05 s gives 1.5, which rounds to 2, and a negative time gives none.
            for (int i = 0; i < Math.Round(s * FramesPerSecond); i++) Frame();
            Console.WriteLine(seconds + " s passed");
        }

        /// <summary>Whether all sound is paused, then each label the player can see: active, not scaled away, its canvas on, not faded out.</summary>
        void Show()
        {
            if (AudioListener.pause) Console.WriteLine("all sound paused");
            foreach (GameObject go in EngineLoop.Objects())
            {
                if (Hidden(go) != null) continue;
                Text text = go.GetComponent<Text>();
                TextMesh mesh = go.GetComponent<TextMesh>();
                // UI Text is listed only when its alpha exceeds 0.01 and it is not empty, with
                // newlines shown as \n. A TextMesh is listed only when the object has no Text,
                // even if the mesh is empty.
                if (text && text.color.a > 0.01f && text.text.Length > 0) Console.WriteLine(go.name + ": " + text.text.Replace("\n", "\\n"));
                else if (mesh) Console.WriteLine(go.name + ": " + mesh.text);
            }
        }

        void Look(string name)
        {
            Transform found = Find<Transform>(name);
            if (!found) { Console.WriteLine("no object named " + name); return; }
            GameObject go = found.gameObject;
            // Prints the visibility, then the world position, Euler rotation and local scale, then
            // one part per component.
            List<string> parts = new List<string>
            {
                Hidden(go) ?? "shown", "position " + go.transform.position, "rotation " + go.transform.eulerAngles, "scale " + go.transform.localScale
            };
            foreach (Component c in go.GetComponents<Component>())
            {
                parts.Add(Describe(c));
            }
            Console.WriteLine(name + ": " + string.Join(", ", parts));
        }

        static string Describe(Component c)
        {
            // Case order matters. Text, Slider, Dropdown, Button and Image are all Behaviours, and
            // SpriteRenderer is a Renderer, so the specific cases must come before the general
            // ones.
            switch (c)
            {
                case Text t: return "text \"" + t.text.Replace("\n", "\\n") + "\" alpha " + t.color.a.ToString("0.##", CultureInfo.InvariantCulture);
                case Slider s: return "slider " + s.value.ToString(CultureInfo.InvariantCulture) + (s.interactable ? "" : " not interactable");
                case Dropdown d: return "dropdown " + d.value + " \"" + d.captionText.text + "\"";
                case Button b: return b.interactable ? "button" : "button not interactable";
                case Image i: return "image " + (i.sprite ? i.sprite.name : "no sprite") + " " + i.color;
                case SpriteRenderer sr: return "sprite " + (sr.sprite ? sr.sprite.name : "none");
                case Renderer r: return "material " + (r.material ? r.material.name : "none");
                case AudioSource a: return a.isPlaying ? "sound playing" : "sound stopped";
                case TextMesh m: return "text \"" + m.text + "\"";
                case RCC_CarControllerV3 car: return car.engineRunning ? "engine running" : "engine off";
                // Shows the camera mode and whether the RCC settings use steering-wheel steering.
                case RCC_Camera cam: return "RCC camera " + cam.cameraMode + (cam.RCCSettingsInstance.useSteeringWheelForSteering ? " steering wheel" : " no steering wheel");
                case Behaviour b: return c.GetType().Name + (b.enabled ? "" : " off");
                default: return c.GetType().Name;
            }
        }

        void Prefs()
        {
            foreach (KeyValuePair<string, object> pref in PlayerPrefs.All())
            {
                // Invariant culture is used so numbers print with a dot whatever the machine's
                // locale.
                Console.WriteLine(pref.Key + " = " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
            }
        }
    }
}
