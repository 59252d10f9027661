// The host's loop: builds the scene, runs frames for the user's commands and prints the text view.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// Drives one scene from text commands: each command feeds input, runs frames through
    /// Engine.Step and can print the text view built by Show.
    /// </summary>
    public class Game
    {
        /// <summary>
        /// Every line the engine logs during play, kept in order and also passed to the output.
        /// </summary>
        public readonly List<string> Log = new List<string>();
        readonly Action<string> m_Output;
        bool m_Paused, m_Quit;

        public Game(string prefsPath, int seed, Action<string> output)
        {
            // A null output becomes a no-op, so m_Output can be called everywhere without a check.
            m_Output = output ?? (line => { });
            // The engine is reset before the log sink, prefs path, random seed and Java helpers
            // are set, and the scene is loaded last, so log lines written while it loads are
            // captured and the same seed replays the same scene.
            Engine.Reset();
            Engine.LogSink = line => { Log.Add(line); m_Output(line); };
            PlayerPrefs.FilePath = prefsPath;
            UnityEngine.Random.InitState(seed);
            JavaHelpers.Register();
            Engine.LoadScene(Scene.Build);
        }

        // Runs one command line; false once the app has quit.
        public bool Run(string line)
        {
            string[] w = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are comments: nothing runs and the loop goes
            // on.
            if (w.Length == 0 || w[0].StartsWith("#")) return true;
            try
            {
                // Numbers are parsed by Number in the invariant culture, so "0.5" reads the same
                // on any machine.
                switch (w[0])
                {
                    case "tap": Tap(w[1]); break;
                    case "touch": Touch(Number(w[1]), Number(w[2]), 0); break;
                    case "hold": Touch(Number(w[1]), Number(w[2]), Number(w[3])); break;
                    case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
                    case "fire": Input.PressButton("Fire1"); Frame(); break;
                    case "wait": Wait(Number(w[1])); break;
                    case "show": m_Output(Show()); break;
                    case "pause": Pause(); break;
                    case "quit": Quit(); break;
                    default: m_Output("unknown command: " + line.Trim()); break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                m_Output("malformed command: " + line.Trim());
            }
            // A quit the game asked for during the command runs the same Quit path once, so
            // OnApplicationQuit is sent and prefs are saved; m_Quit keeps it from running twice.
            if (Application.isQuitRequested && !m_Quit) Quit();
            return !m_Quit;
        }

        static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        void Frame()
        {
            // Any command that runs a frame ends a pause first, sending OnApplicationPause(false)
            // before the step.
            if (m_Paused) { m_Paused = false; Engine.SendToAll("OnApplicationPause", false); }
            Engine.Step();
        }

        public void Wait(float seconds)
        {
            // The frame count is seconds over the frame time, rounded, with at least one frame;
            // with a deltaTime of 0.02, wait 1 gives 50 frames and wait 0.001 rounds to 0 and
            // still runs 1. The loop stops early once the app quits.
            int frames = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
            for (int i = 0; i < frames && !m_Quit; i++) Frame();
        }

        // A tap as EZGUI passes it: a press, then the tap, on the control of that name as the text
        // view lists it (NAME#2 is the second one of that name on screen).
        public void Tap(string name)
        {
            // The name is looked up first among the visible, numbered controls (so NAME#2 works),
            // then among all live controls by raw name, which can find one Named leaves out.
            AutoSpriteControlBase control = Named().FirstOrDefault(c => c.Key == name).Value
                ?? Engine.Live<AutoSpriteControlBase>().FirstOrDefault(c => c.name == name);
            if (control == null) { m_Output("no button named " + name); return; }
            // A fresh POINTER_INFO is built for each event; press then tap are delivered directly,
            // and one frame runs afterwards so the control's reaction is processed.
            var ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.PRESS };
            control.OnInput(ref ptr);
            ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP };
            control.OnInput(ref ptr);
            Frame();
        }

        public void Touch(float x, float y, float seconds)
        {
            Input.SetTouches(new Vector2(x, y));
            // With no duration the touch is held for one frame's time, which Wait turns into a
            // single frame; hold 10 20 2 keeps it down for about 2 seconds of frames.
            Wait(seconds > 0 ? seconds : Time.deltaTime);
            Input.SetTouches();
            // The extra frame after clearing the touches lets the game see the release.
            Frame();
        }

        public void Key(KeyCode key)
        {
            Input.PressKey(key);
            Frame();
        }

        public void Pause()
        {
            // The pause lasts until the next frame-running command; Frame sends the resume.
            m_Paused = true;
            Engine.SendToAll("OnApplicationPause", true);
        }

        public void Quit()
        {
            // Listeners are told first, then prefs are saved, so values written in
            // OnApplicationQuit reach the prefs file.
            Engine.SendToAll("OnApplicationQuit", null);
            PlayerPrefs.Save();
            m_Quit = true;
        }

        // The text view: what the screen shows, in lines.
        public string Show()
        {
            var s = new StringBuilder();
            s.AppendLine("state: " + sGameManager.GetState() + (GUIController.IsFade() ? " (fading)" : ""));
            sFiledManager field = sGameManager.GetFiledManager();
            if (field) s.AppendLine("field: " + field.GetFiled() + " cave " + field.GetCaveNumber() + " branch " + field.GetBranchNumber()
                + ", blocks " + Engine.Live<sExcavationObject>().Count());
            s.AppendLine("on screen: " + string.Join(", ", OnScreen()));
            string pointers = string.Join(", ", Pointers());
            if (pointers.Length > 0) s.AppendLine("tutorial: " + pointers);
            KumaControl kuma = sGameManager.GetPlayer();
            if (kuma)
            {
                // m_State is private, so it is read by reflection; a renamed field would make
                // GetField return null here.
                object state = typeof(KumaControl).GetField("m_State", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(kuma);
                Vector3 p = kuma.transform.position;
                s.Append(string.Format(CultureInfo.InvariantCulture, "player: ({0:0.####}, {1:0.####}, {2:0.####}) facing {3:0.#} {4} {5}",
                    p.x, p.y, p.z, kuma.transform.eulerAngles.y, state, Playing(kuma.animation)));
                // The float, once cast off the rod.
                sFishingFloat buoy = sGameManager.GetFishingFloat();
                if (buoy && buoy.gameObject.active && buoy.transform.parent == null)
                    s.Append(string.Format(CultureInfo.InvariantCulture, ", float at ({0:0.##}, {1:0.##}, {2:0.##})", buoy.transform.position.x, buoy.transform.position.y, buoy.transform.position.z));
                s.AppendLine();
            }
            s.AppendLine(string.Format("money {0}  level {1}  exp {2}/{3}  stomach {4}", PlayerStatus.GetMoney(), PlayerStatus.GetLevel(),
                PlayerStatus.GetExp(), PlayerStatus.GetNextExp(), PlayerStatus.GetStomach()));
            s.Append("items: drink " + Data.GetDrinkFoodCount() + ", honey " + Data.GetInsectFoodCount() + ", fish food " + Data.GetFishFoodCount());
            // Every enum value is tried, but only those from 0 up to, not including, NUM are real
            // equipment; only owned ones are listed.
            foreach (EquipmentParam.ID id in Enum.GetValues(typeof(EquipmentParam.ID)))
                if (id >= 0 && id < EquipmentParam.ID.NUM && Data.GetEquipCount(id) > 0)
                    s.Append(", " + id + " x" + Data.GetEquipCount(id) + " hp " + Data.GetEquipHitPoint(id));
            s.AppendLine();
            if (sMenuManager.IsMenu()) s.AppendLine("menu: " + sMenuManager.GetCurrentMenuNum());
            if (GUIController.IsOpenDialog()) s.AppendLine("dialog: " + GUIController.Get().Dialog.GetButtonType());
            if (GUIController.IsOpenMsgDialog()) s.AppendLine("message dialog: " + GUIController.Get().DialogMsg.GetButtonType());
            // Hidden and empty texts are skipped, and line breaks become " / " so each text stays
            // on the view's one line.
            var texts = Engine.Live<SpriteText>().Where(t => !t.IsHidden() && !string.IsNullOrEmpty(t.Text))
                .Select(t => t.name + " \"" + t.Text.Replace("\n", " / ") + "\"");
            s.AppendLine("texts: " + string.Join(", ", texts));
            // Toggle buttons also show their current state name, then the picture and tint.
            var buttons = Named().Select(b => b.Key + (b.Value is UIStateToggleBtn toggle ? " (" + toggle.StateName + ")" : "")
                + Picture(b.Value.texture) + Tint(b.Value.color));
            s.AppendLine("buttons: " + string.Join(", ", buttons));
            // Progress bars appear only here, since Named leaves them out of the buttons.
            var gauges = Engine.Live<UIProgressBar>().Where(b => !b.IsHidden()).Select(b => string.Format(CultureInfo.InvariantCulture, "{0} {1:0.##}", Bare(b.name), b.Value));
            s.AppendLine("gauges: " + string.Join(", ", gauges));
            s.AppendLine("effects: " + string.Join(", ", Engine.Live<ParticleEmitter>().Where(p => p.emit).Select(p => Bare(p.name))));
            var sounds = Engine.Live<AudioSource>().Where(a => a.isPlaying && a.clip != null).Select(a => a.clip.name + (a.loop ? " (loop)" : ""));
            s.Append("sounds: " + string.Join(", ", sounds));
            return s.ToString();
        }

        // The field objects that a touch acts on or the bear walks onto, with the screen pixel of
        // their centre, within the 30 units that a touch's ray reaches: a block once (at its first
        // piece that can still be hit), a dinosaur by its own name.
        static IEnumerable<string> OnScreen()
        {
            Camera camera = Camera.main;
            if (camera == null) yield break;
            // Only objects with these tags are listed; a touch or the bear's walk acts on them.
            string[] tags = { "Entrance", "Excavation", "Insect", "River", "Signboard", "House", "Dinosaur" };
            var blocks = new HashSet<sExcavationObject>();
            foreach (GameObject go in Engine.Live<Transform>().Select(t => t.gameObject).Where(g => tags.Contains(g.tag)))
            {
                GameObject named = go;
                if (go.tag == "Excavation")
                {
                    sExcavationObject block = go.transform.parent.parent.GetComponent<sExcavationObject>();
                    // The collider test runs before the set, so a block is listed at its first
                    // piece with an enabled collider and skipped at every later one.
                    if (go.collider == null || !go.collider.enabled || !blocks.Add(block)) continue;
                    named = block.gameObject;
                }
                else if (go.tag == "Dinosaur") named = go.transform.root.gameObject;
                BoxCollider box = go.GetComponent<BoxCollider>();
                // With a box collider the box's centre in world space is used, otherwise the
                // object's position.
                Vector3 centre = box != null ? go.transform.TransformPoint(box.center) : go.transform.position;
                Vector3 p = camera.WorldToScreenPoint(centre);
                // Listed only within 30 units of the camera, in front of it (z > 0) and inside the
                // screen rectangle.
                if (Vector3.Distance(centre, camera.transform.position) <= 30f && p.z > 0 && p.x >= 0 && p.x < Screen.width && p.y >= 0 && p.y < Screen.height)
                    yield return string.Format(CultureInfo.InvariantCulture, "{0} {1:0} {2:0}", FieldName(named), p.x, p.y);
            }
        }

        // The buttons and pictures a user sees (a list row hides one by scaling it to nothing),
        // each of a repeated name after the first told apart as NAME#2, NAME#3...
        static List<KeyValuePair<string, AutoSpriteControlBase>> Named()
        {
            var seen = new Dictionary<string, int>();
            var named = new List<KeyValuePair<string, AutoSpriteControlBase>>();
            foreach (AutoSpriteControlBase b in Engine.Live<AutoSpriteControlBase>())
            {
                Vector3 scale = b.transform.lossyScale;
                // Progress bars, hidden or disabled controls, and those scaled to zero on x or y
                // are not named.
                if (b is UIProgressBar || b.IsHidden() || !b.enabled || scale.x == 0 || scale.y == 0) continue;
                // The first of a name keeps it plain; the second becomes NAME#2, the third NAME#3,
                // in the order Engine.Live returns them.
                seen[b.name] = seen.TryGetValue(b.name, out int n) ? n + 1 : 1;
                named.Add(new KeyValuePair<string, AutoSpriteControlBase>(seen[b.name] > 1 ? b.name + "#" + seen[b.name] : b.name, b));
            }
            return named;
        }

        // A field object as the view names it: a block by the locator it stands on.
        static string FieldName(GameObject go)
        {
            // A block's own name is not shown; the locator it is parented to names it instead.
            return go.GetComponent<sExcavationObject>() ? go.transform.parent.name : go.name;
        }

        static string Bare(string name) { return name.Replace("(Clone)", ""); }

        // The picture a sprite shows: the last part of its texture's resource path.
        static string Picture(Texture texture)
        {
            // With no slash LastIndexOf gives -1, so the whole name is kept; "ui/btn_ok" shows as
            // " [btn_ok]".
            return texture == null ? "" : " [" + texture.name.Substring(texture.name.LastIndexOf('/') + 1) + "]";
        }

        // How a picture is tinted: greyed out, a black silhouette or cleared.
        static string Tint(Color c)
        {
            // Alpha 0 wins over colour; equal r, g and b below 1 is grey, or silhouette at 0, so
            // (0.5, 0.5, 0.5, 1) gives " (grey)" and white gives "".
            if (c.a <= 0f) return " (clear)";
            if (c.r == c.g && c.g == c.b && c.r < 1f) return c.r <= 0f ? " (silhouette)" : " (grey)";
            return "";
        }

        // The tutorial's pointers: the arrow over the bear and what it points at, and the GUI's
        // arrow and finger with what they sit on (or where, on the GUI).
        static IEnumerable<string> Pointers()
        {
            GameObject arrow = GameObject.Find("Arrow");
            Transform joint = arrow != null ? arrow.transform.Find("joint1") : null;
            // The bear's arrow counts as shown only while its joint1 renderer is enabled.
            if (joint != null && joint.renderer.enabled)
            {
                // The target is private to sArrow and read by reflection; with no target object
                // the arrow's private target position is printed instead.
                var target = (GameObject)typeof(sArrow).GetField("m_TargetObject", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(arrow.GetComponent<sArrow>());
                if (target) yield return "arrow toward " + Bare(FieldName(target));
                else
                {
                    Vector3 p = (Vector3)typeof(sArrow).GetField("m_TargetPosition", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(arrow.GetComponent<sArrow>());
                    yield return string.Format(CultureInfo.InvariantCulture, "arrow toward ({0:0.#}, {1:0.#}, {2:0.#})", p.x, p.y, p.z);
                }
            }
            GUIController gui = GUIController.Get();
            foreach (int i in new[] { (int)GUIController.TUTOBJ.ARROW, (int)GUIController.TUTOBJ.FINGER })
            {
                // Without a GUIController both pointers are skipped.
                GameObject pointer = gui ? gui.TutorialObjects[i] : null;
                if (pointer == null || !pointer.active) continue;
                Transform on = pointer.transform.parent;
                // A pointer left directly under TutoObjParent is given by its local position; one
                // moved under another object is given by that object's name.
                yield return (i == (int)GUIController.TUTOBJ.ARROW ? "arrow" : "finger") + (on == gui.TutoObjParent.transform
                    ? string.Format(CultureInfo.InvariantCulture, " at ({0:0.#}, {1:0.#})", pointer.transform.localPosition.x, pointer.transform.localPosition.y)
                    : " on " + on.name);
            }
        }

        static string Playing(Animation anim)
        {
            if (anim == null) return "";
            var names = new List<string>();
            // Every enabled animation state is listed, so a blend shows several names.
            foreach (AnimationState state in anim) if (state.enabled) names.Add(state.name);
            return names.Count > 0 ? "playing " + string.Join(" ", names) : "";
        }
    }
}
