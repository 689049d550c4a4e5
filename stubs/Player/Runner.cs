// Plain stand-in of the Unity player: builds the scene that the scripts expect (the scripts that others
// reach through a static instance or FindObjectOfType, and the status-bar widgets, each on its own object),
// runs frames at the scripts' frame rate from real elapsed time, and carries out the console commands.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Player
{
    public class Runner
    {
        // The scene: each on its own object named after the script.
        static readonly Type[] SceneScripts = new Type[] {
            typeof(GameManage), typeof(UIManage), typeof(PokerManager), typeof(GameClock), typeof(GameNpc),
            typeof(GameText), typeof(Login), typeof(Reg), typeof(UIGameTools), typeof(HttpConnect),
            typeof(RollText), typeof(UIMsgBox), typeof(ServerAction),
            typeof(UISysTime), typeof(Phonebattery), typeof(PhoneWifi)
        };

        readonly PlayerSettings settings;
        readonly TextWriter output;
        Stopwatch clock;
        double lastFrame;
        float frameStep = 1f / 30f;
        GameObject button;   // the button of the last call, dropped after its frames
        static readonly HashSet<GameObject> marks = new HashSet<GameObject>();   // objects that look prints as "shown"
        static readonly Dictionary<GameObject, float> parked = new Dictionary<GameObject, float>();   // objects out of view at a rest height

        public Runner(PlayerSettings settings, TextWriter output)
        {
            this.settings = settings;
            this.output = output;
        }

        public void Load()
        {
            Host.Reset();
            Host.Out = output;
            Host.PrefsFile = settings.PrefsFile;
            Host.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), settings.Platform, true);
            if (settings.DeviceId != null)
            {
                Host.DeviceId = settings.DeviceId;
            }
            if (settings.Battery != null)
            {
                Host.Battery = settings.Battery;
            }
            if (settings.Wifi != null)
            {
                Host.Wifi = settings.Wifi;
            }
            Host.ScreenWidth = settings.Width;
            Host.ScreenHeight = settings.Height;

            GameSdkConfig.LoginSvr_Ip = settings.ServerHost;
            GameSdkConfig.LoginSvr_Port = settings.ServerPort;
            GameSdkConfig.BaseHome_Url = settings.WebUrl.EndsWith("/") ? settings.WebUrl : settings.WebUrl + "/";

            marks.Clear();
            parked.Clear();
            Host.BeginScene();
            Login login = null;
            Reg reg = null;
            foreach (Type script in SceneScripts)
            {
                GameObject go = new GameObject(script.Name);
                Component c = go.AddComponent(script);
                if (script == typeof(Login))
                {
                    login = (Login)c;
                }
                else if (script == typeof(Reg))
                {
                    reg = (Reg)c;
                }
                if (script == typeof(Phonebattery))
                {
                    go.AddComponent<UISlider>();
                }
                else if (script == typeof(PhoneWifi))
                {
                    go.AddComponent<UISprite>();
                }
            }
            // The one link logging in needs: the inputs that Login's code reaches by path.
            login.InputUNames = login.transform.Find("Panel/InputUName").GetComponent<UIInput>();
            login.InputPwds = login.transform.Find("Panel/InputPwd").GetComponent<UIInput>();
            // The register panel is Reg's own object (as the login panel is Login's), so its fields hide with it.
            reg.panelObj_Reg = reg.gameObject;
            Host.EndScene();
            LinkTable();
            // The recharge card's number and password are inputs; UIGameTools reads them through their labels.
            Transform card = UIGameTools.getInstance().RechangePanel.Find("dapai8");
            card.Find("Input_CardNum").gameObject.AddComponent<UIInput>();
            card.Find("Input_CardPsw").gameObject.AddComponent<UIInput>();

            if (Application.targetFrameRate > 0)
            {
                frameStep = 1f / Application.targetFrameRate;
            }
            clock = Stopwatch.StartNew();
            lastFrame = 0;
            Frame();
        }

        // The table's links: each button row is a hidden panel holding its buttons (bid 0-3 in z_jiaofen[4], kick and
        // counter-kick 0-1 in [2], play 0-2 in gChuPai[3]), "can't beat" is a hidden button, and the bomb animation's
        // object, which PokerManager reaches both as mBomb and by the name "bomb", is one object.
        static void LinkTable()
        {
            GameManage game = GameManage.getInstance();
            LinkPanel(game.z_jiaofen, 4, true);
            LinkPanel(game.gChuaiDizhu, 2, true);
            LinkPanel(game.gFanChuaiDizhu, 2, true);
            LinkPanel(game.gChuPai, 3, true);
            game.btnYaobuqi.AddComponent<BoxCollider>();
            game.btnYaobuqi.SetActive(false);
            PokerManager poker = PokerManager.getIntence();
            poker.mBomb.name = "bomb";
            // The result panel holds the three seats' score labels.
            GameText text = GameText.getIntance();
            LinkPanel(text.playerScore, 3);
            // The table's marks (images the code only shows and hides), hidden until shown: ready, pass,
            // the bid/kick words of each seat, the kick and counter-kick icons, the "waiting for a kick" texts.
            UIManage ui = UIManage.getInstance();
            AddMarks(ui.z_uiReady, 3);
            AddMarks(ui.z_uiGuopai, 3);
            AddMarks(poker.mTextBujiao, 3);
            AddMarks(poker.mTextChuai, 3);
            AddMarks(poker.mTextMeishi, 3);
            AddMarks(poker.chuai_fanchuai_icon, 6);
            AddMarks(text.waitChuaiOrFanChuai, 2);
            // The auto-play panel (its cancel button) rests out of view at y -250 and slides up to 120 while auto-play is on.
            parked[poker.gModleDia[0]] = -250f;
            poker.gModleDia[0].transform.localPosition = new Vector3(0f, -250f, 0f);
            poker.gModleDia[0].AddComponent<BoxCollider>();
            // The jackpot line holds the two labels its code finds by name among its children.
            poker.mRenwuObj[2].transform.Find("renwu").GetComponent<UILabel>();
            poker.mRenwuObj[2].transform.Find("num").GetComponent<UILabel>();
        }

        static void AddMarks(GameObject[] row, int count)
        {
            for (int i = 0; i < count; i++)
            {
                marks.Add(row[i]);
                row[i].SetActive(false);
            }
        }

        static void LinkPanel(GameObject[] row, int panel, bool buttons = false)
        {
            for (int i = 0; i < panel; i++)
            {
                row[i].transform.parent = row[panel].transform;
                if (buttons)
                {
                    row[i].AddComponent<BoxCollider>();
                }
            }
            row[panel].SetActive(false);
        }

        void Frame()
        {
            double now = clock.Elapsed.TotalSeconds;
            Host.Frame((float)(now - lastFrame));
            lastFrame = now;
        }

        /// <summary>Frames at the scripts' frame rate for that long (real time); at least one.</summary>
        public void RunFrames(float seconds)
        {
            double end = clock.Elapsed.TotalSeconds + seconds;
            do
            {
                double wait = lastFrame + frameStep - clock.Elapsed.TotalSeconds;
                if (wait > 0)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(wait));
                }
                Frame();
            }
            while (clock.Elapsed.TotalSeconds < end && !Host.QuitRequested);
        }

        /// <summary>One console command; false once the program should end.</summary>
        public bool Execute(string commandLine)
        {
            string line = commandLine.Trim();
            if (line.Length == 0)
            {
                return !Host.QuitRequested;
            }
            string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            float seconds = 0.2f;
            try
            {
                switch (words[0])
                {
                    case "look":
                        Look(words.Length > 1 ? words[1].TrimEnd('/') : null);
                        break;
                    case "type":
                        TypeText(words.Length > 1 ? words[1] : null, RestAfter(line, 2));
                        break;
                    case "click":
                        Click(words.Length > 1 ? words[1] : null);
                        break;
                    case "call":
                        Call(words);
                        break;
                    case "key":
                        Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                        break;
                    case "wait":
                        seconds = float.Parse(words[1], CultureInfo.InvariantCulture);
                        break;
                    case "quit":
                        return false;
                    default:
                        output.WriteLine("unknown command: " + words[0] + " (look, type, click, call, key, wait, quit)");
                        return true;
                }
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                // As the engine logs a script's exception: type, message and where it was thrown.
                string at = (e.StackTrace ?? string.Empty).Trim().Split('\n')[0].Trim();
                output.WriteLine("Exception: " + e.GetType().FullName + ": " + e.Message + " (" + at + ")");
            }
            RunFrames(seconds);
            if (button != null)
            {
                if (UICamera.selectedObject == button)
                {
                    UICamera.selectedObject = null;
                }
                UnityEngine.Object.Destroy(button);
                button = null;
            }
            return !Host.QuitRequested;
        }

        // The text after the first n words, spaces inside kept.
        static string RestAfter(string line, int n)
        {
            int pos = 0;
            for (int i = 0; i < n; i++)
            {
                while (pos < line.Length && line[pos] == ' ')
                {
                    pos++;
                }
                while (pos < line.Length && line[pos] != ' ')
                {
                    pos++;
                }
            }
            return pos < line.Length ? line.Substring(pos + 1) : string.Empty;
        }

        // Paths name each step from a root object down; among siblings of the same name "name[k]" picks the k-th (from 0).
        GameObject FindObject(string path)
        {
            GameObject found = null;
            if (path != null)
            {
                List<GameObject> level = new List<GameObject>();
                foreach (GameObject go in Host.AllObjects)
                {
                    if (go.transform.parent == null)
                    {
                        level.Add(go);
                    }
                }
                foreach (string step in path.Split('/'))
                {
                    found = PickStep(level, step);
                    if (found == null)
                    {
                        break;
                    }
                    level.Clear();
                    for (int i = 0; i < found.transform.childCount; i++)
                    {
                        level.Add(found.transform.GetChild(i).gameObject);
                    }
                }
            }
            if (found == null)
            {
                output.WriteLine("no object " + path);
            }
            return found;
        }

        static GameObject PickStep(List<GameObject> level, string step)
        {
            string name = step;
            int index = 0;
            int open = step.LastIndexOf('[');
            if (open > 0 && step.EndsWith("]") && int.TryParse(step.Substring(open + 1, step.Length - open - 2), out index))
            {
                name = step.Substring(0, open);
            }
            foreach (GameObject go in level)
            {
                if (go.name == name && index-- == 0)
                {
                    return go;
                }
            }
            return null;
        }

        // "[k]" when siblings share the name, else nothing.
        static string SameNameIndex(Transform t)
        {
            List<Transform> siblings = new List<Transform>();
            if (t.parent != null)
            {
                for (int i = 0; i < t.parent.childCount; i++)
                {
                    siblings.Add(t.parent.GetChild(i));
                }
            }
            else
            {
                foreach (GameObject go in Host.AllObjects)
                {
                    if (go.transform.parent == null)
                    {
                        siblings.Add(go.transform);
                    }
                }
            }
            int index = -1, count = 0;
            foreach (Transform s in siblings)
            {
                if (s.name == t.name)
                {
                    if (s == t)
                    {
                        index = count;
                    }
                    count++;
                }
            }
            return count > 1 ? "[" + index + "]" : string.Empty;
        }

        void Look(string under)
        {
            foreach (GameObject go in Host.AllObjects)
            {
                if (go.transform.parent == null)
                {
                    LookAt(go, go.name + SameNameIndex(go.transform), under);
                }
            }
        }

        // The object and its children, depth first; inactive ones, and parked ones at rest, are skipped with all below them.
        void LookAt(GameObject go, string path, string under)
        {
            float rest;
            if (!go.activeSelf || (parked.TryGetValue(go, out rest) && go.transform.localPosition.y == rest))
            {
                return;
            }
            if (under == null || path == under || path.StartsWith(under + "/"))
            {
                string values = Describe(go);
                if (values.Length > 0)
                {
                    output.WriteLine(path + " = " + values);
                }
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                Transform child = go.transform.GetChild(i);
                LookAt(child.gameObject, path + "/" + child.name + SameNameIndex(child), under);
            }
        }

        // What the widgets of the object show: label text, sprite, toggle, input, slider, and "button" for a clickable collider.
        static string Describe(GameObject go)
        {
            List<string> values = new List<string>();
            foreach (UILabel label in go.GetComponents<UILabel>())
            {
                if (label.enabled && !string.IsNullOrEmpty(label.text))
                {
                    values.Add("label \"" + label.text + "\"");
                }
            }
            foreach (UISprite sprite in go.GetComponents<UISprite>())
            {
                if (sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
                {
                    values.Add("sprite \"" + sprite.spriteName + "\"");
                }
            }
            foreach (UIToggle toggle in go.GetComponents<UIToggle>())
            {
                values.Add("toggle " + (toggle.value ? "on" : "off"));
            }
            foreach (UIInput input in go.GetComponents<UIInput>())
            {
                values.Add("input \"" + input.value + "\"");
            }
            foreach (UISlider slider in go.GetComponents<UISlider>())
            {
                values.Add("slider " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
            }
            foreach (Collider collider in go.GetComponents<Collider>())
            {
                if (collider.enabled)
                {
                    values.Add("button");
                    break;
                }
            }
            if (marks.Contains(go))
            {
                values.Add("shown");
            }
            // A touch target of the game's scripts (an OnClick receiver, as a card in hand) moved up from its row.
            if (go.transform.localPosition.y > 0)
            {
                foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
                {
                    if (script.GetType().Assembly == typeof(GameManage).Assembly && FindHandler(script.GetType(), "OnClick") != null)
                    {
                        values.Add("raised");
                        break;
                    }
                }
            }
            return string.Join(", ", values);
        }

        void TypeText(string path, string text)
        {
            GameObject go = FindObject(path);
            if (go == null)
            {
                return;
            }
            UIInput[] inputs = go.GetComponents<UIInput>();
            if (inputs.Length == 0)
            {
                output.WriteLine("no input at " + path);
                return;
            }
            UICamera.selectedObject = go;
            inputs[0].value = string.Empty;
            inputs[0].Insert(text);
        }

        void Click(string path)
        {
            GameObject go = FindObject(path);
            if (go == null)
            {
                return;
            }
            UICamera.selectedObject = go;
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }

        // call Script.method [tag] [on|off]
        void Call(string[] words)
        {
            int dot = words.Length > 1 ? words[1].IndexOf('.') : -1;
            if (dot < 0)
            {
                output.WriteLine("usage: call <Script>.<method> [tag] [on|off]");
                return;
            }
            string scriptName = words[1].Substring(0, dot);
            string methodName = words[1].Substring(dot + 1);
            Type script = typeof(GameManage).Assembly.GetType(scriptName);
            if (script == null)
            {
                output.WriteLine("no script " + scriptName);
                return;
            }
            MethodInfo method = FindHandler(script, methodName);
            if (method == null)
            {
                output.WriteLine("no handler " + scriptName + "." + methodName + " (taking nothing or a GameObject)");
                return;
            }
            Component target = null;
            if (!method.IsStatic)
            {
                target = SceneInstance(script);
                if (target == null)
                {
                    output.WriteLine("no " + scriptName + " in the scene");
                    return;
                }
            }
            if (method.GetParameters().Length == 0)
            {
                method.Invoke(target, null);
                return;
            }
            // A button as the scene would wire it: tag (and name) from the command, a UIButton and a toggle.
            string tag = words.Length > 2 ? words[2] : string.Empty;
            button = new GameObject(tag);
            button.tag = tag;
            button.AddComponent<UIButton>();
            UIToggle toggle = button.AddComponent<UIToggle>();
            toggle.value = !(words.Length > 3 && words[3] == "off");
            UICamera.selectedObject = button;
            method.Invoke(target, new object[] { button });
        }

        static MethodInfo FindHandler(Type script, string name)
        {
            for (Type t = script; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public
                    | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name == name && (ps.Length == 0 || (ps.Length == 1 && ps[0].ParameterType == typeof(GameObject))))
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        // The scene's instance of the script, an active one first.
        static Component SceneInstance(Type script)
        {
            Component inactive = null;
            foreach (GameObject go in Host.AllObjects)
            {
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                {
                    if (script.IsInstanceOfType(mb))
                    {
                        if (go.activeInHierarchy)
                        {
                            return mb;
                        }
                        if (inactive == null)
                        {
                            inactive = mb;
                        }
                    }
                }
            }
            return inactive;
        }
    }
}
