using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace SpaceCraft.Host
{
    /// <summary>
    /// Registers the scenes, runs the player loop at a fixed frame time and turns typed lines into input.
    /// </summary>
    public class GameHost
    {
        public const float frameTime = 0.05f;
        private readonly TextWriter output;
        private int exceptionCount;

        public GameHost(TextWriter _output)
        {
            output = _output;
            PlayerLoop.onException += _exception => exceptionCount++;
        }

        public int GetExceptionCount()
        {
            return exceptionCount;
        }

        public bool HasQuit()
        {
            return Application.isQuitting;
        }

        public void Start()
        {
            Catalogue.RegisterPrefabs();
            foreach (Type type in typeof(GameConfig).Assembly.GetTypes())
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (method.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null)
                    {
                        method.Invoke(null, null);
                    }
                }
            }
            Scenes.Register();
            SceneManager.LoadScene("Intro");
            RunFrames(1);
        }

        public void RunFrames(int _count)
        {
            for (int i = 0; i < _count && !HasQuit(); i++)
            {
                PlayerLoop.Tick(frameTime);
            }
        }

        public void Wait(float _seconds)
        {
            RunFrames(Mathf.Max(1, Mathf.RoundToInt(_seconds / frameTime)));
        }

        public void Quit()
        {
            if (!HasQuit())
            {
                Application.Quit();
            }
        }

        /// <summary>Carries out one typed line; unknown words are sent as input actions of the player.</summary>
        public void Execute(string _line)
        {
            string line = _line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) { return; }
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string rest = line.Substring(words[0].Length).Trim();
            switch (words[0])
            {
                case "wait":
                    Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                    return;
                case "quit":
                    Quit();
                    return;
                case "screen":
                    PrintScreen();
                    return;
                case "where":
                    string where = Observation.Where(rest);
                    if (where != null) { output.WriteLine(where); } else { Report(false, "where", rest); }
                    return;
                case "click":
                    PlayerLoop.StartPending();
                    bool right = words.Length > 2 && words[words.Length - 1] == "right";
                    string target = right ? rest.Substring(0, rest.Length - "right".Length).Trim() : rest;
                    Report(PointerInput.Click(FindTarget(target), right ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left), "click", target);
                    RunFrames(1);
                    return;
                case "type":
                    PlayerLoop.StartPending();
                    TypeText(words.Skip(1).ToArray());
                    RunFrames(1);
                    return;
                case "aim":
                    Aim(FindTarget(rest), rest);
                    RunFrames(1);
                    return;
                default:
                    SendAction(words[0], words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray());
                    return;
            }
        }

        /// <summary>
        /// "NAME TEXT": NAME is found as click finds its target (with a scope, "SCOPE NAME"), the longest run of the words
        /// that names something; the text goes into that object or, for a label, into the widget holding it.
        /// </summary>
        private void TypeText(string[] _words)
        {
            // The longest name that leaves some text, else the whole line as the name of a field to empty.
            foreach (int count in Enumerable.Range(1, _words.Length - 1).Reverse().Append(_words.Length))
            {
                string name = string.Join(" ", _words.Take(count));
                GameObject target = FindTarget(name);
                if (target != null)
                {
                    Transform widget = target.transform;
                    while (widget.parent != null && widget.GetComponentInChildren<UnityEngine.UI.Selectable>() == null)
                    {
                        widget = widget.parent;
                    }
                    Report(PointerInput.Type(widget.gameObject, string.Join(" ", _words.Skip(count))), "type", name);
                    return;
                }
            }
            Report(false, "type", string.Join(" ", _words));
        }

        private void Report(bool _done, string _what, string _name)
        {
            if (!_done)
            {
                output.WriteLine("(" + _what + " " + _name + ": nothing there)");
            }
        }

        /// <summary>
        /// An active object by path or name (of several, the one nearest the player), else the UI object showing that
        /// icon (an item's id; a clickable one first) or that text; "SCOPE NAME" looks inside the object SCOPE.
        /// </summary>
        public static GameObject FindTarget(string _name)
        {
            int space = _name.IndexOf(' ');
            if (space > 0)
            {
                // "SCOPE NAME": the object of that name, icon or text inside the object named SCOPE.
                GameObject scope = FindTarget(_name.Substring(0, space));
                string inner = _name.Substring(space + 1).Trim();
                return scope == null ? null : scope.GetComponentsInChildren<Transform>().Select(t => t.gameObject)
                    .FirstOrDefault(g => g.name.Equals(inner, StringComparison.OrdinalIgnoreCase)
                        || (g.GetComponent<UnityEngine.UI.Image>() is UnityEngine.UI.Image image && image.sprite != null && image.sprite.name == inner)
                        || (g.GetComponent<TMP_Text>() is TMP_Text text && text.text == inner));
            }
            Vector3 from = Camera.main != null ? Camera.main.transform.position : Vector3.zero;
            return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
                .Where(g => g.name.Equals(_name, StringComparison.OrdinalIgnoreCase))
                .OrderBy(g => (g.transform.position - from).sqrMagnitude)
                .FirstOrDefault() ?? GameObject.Find(_name)
                ?? UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Image>().Where(i => i.sprite != null && i.sprite.name == _name)
                    .OrderBy(i => ExecuteEvents.GetEventHandler<IPointerClickHandler>(i.gameObject) == null).FirstOrDefault()?.gameObject
                ?? UnityEngine.Object.FindObjectsOfType<TMP_Text>().FirstOrDefault(t => t.text == _name)?.gameObject;
        }

        /// <summary>
        /// An action of the player by the name PlayerInput sends. Without a value it is pressed for one frame; with one
        /// the value is held until another is typed.
        /// </summary>
        private void SendAction(string _action, float[] _values)
        {
            object value = _values.Length == 0 ? 1f : _values.Length == 1 ? _values[0] : (object)new Vector2(_values[0], _values[1]);
            PlayerInput playerInput = UnityEngine.Object.FindObjectOfType<PlayerInput>();
            InputAction.SetValue(_action, value);
            if (playerInput != null)
            {
                playerInput.SendAction(_action, value);
            }
            else
            {
                output.WriteLine("(no player input here)");
            }
            RunFrames(1);
            if (_values.Length == 0)
            {
                InputAction.SetValue(_action, 0f);
            }
        }

        /// <summary>Turns the player and its view to the object, as the mouse would.</summary>
        private void Aim(GameObject _target, string _name)
        {
            PlayerLookable lookable = UnityEngine.Object.FindObjectOfType<PlayerLookable>();
            if (_target == null || lookable == null)
            {
                Report(false, "aim", _name);
                return;
            }
            Collider collider = _target.GetComponentInChildren<Collider>();
            Vector3 point = collider != null ? collider.bounds.center : _target.transform.position;
            Vector3 direction = point - lookable.m_Camera.position;
            Vector3 flat = new Vector3(direction.x, 0f, direction.z);
            if (flat.sqrMagnitude > 0f)
            {
                lookable.transform.rotation = Quaternion.LookRotation(flat);
            }
            float pitch = -Mathf.Atan2(direction.y, flat.magnitude) * Mathf.Rad2Deg;
            lookable.m_Camera.localEulerAngles = new Vector3(pitch, 0f, 0f);
            // The look goes on from here: PlayerLookable sets the camera from its accumulated pitch, and eases in the
            // mouse's earlier moves, which the aim has replaced.
            SceneBuilder.Set(lookable, "m_Pitch", pitch);
            SceneBuilder.Set(lookable, "smoothMouse", Vector2.zero);
        }

        /// <summary>Prints the texts that the active UI shows, one a line, and what Observation adds.</summary>
        public void PrintScreen()
        {
            foreach (string text in ScreenTexts())
            {
                output.WriteLine(text);
            }
        }

        public static List<string> ScreenTexts()
        {
            List<string> texts = new List<string>();
            foreach (TMP_Text text in UnityEngine.Object.FindObjectsOfType<TMP_Text>())
            {
                if (!text.enabled || string.IsNullOrWhiteSpace(text.text)) { continue; }
                texts.Add(text.gameObject.name + ": " + text.GetParsedText().Replace("\n", " | "));
            }
            foreach (UnityEngine.UI.Slider slider in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Slider>())
            {
                texts.Add(slider.transform.parent.name + "/" + slider.gameObject.name + ": " + slider.value.ToString("0.#", CultureInfo.InvariantCulture)
                    + " of " + slider.maxValue.ToString("0.#", CultureInfo.InvariantCulture));
            }
            foreach (TMP_InputField input in UnityEngine.Object.FindObjectsOfType<TMP_InputField>())
            {
                texts.Add(input.gameObject.name + ": [" + input.text + "]");
            }
            foreach (TMP_Dropdown dropdown in UnityEngine.Object.FindObjectsOfType<TMP_Dropdown>())
            {
                string selected = dropdown.value < dropdown.options.Count ? dropdown.options[dropdown.value].text : "";
                texts.Add(dropdown.transform.parent.name + ": [" + selected + "]");
            }
            foreach (UnityEngine.UI.Dropdown dropdown in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Dropdown>())
            {
                string selected = dropdown.value < dropdown.options.Count ? dropdown.options[dropdown.value].text : "";
                texts.Add(dropdown.gameObject.name + ": [" + selected + "]");
            }
            texts.AddRange(Windows.ShownIcons());
            texts.AddRange(Observation.Texts());
            return texts;
        }
    }
}
