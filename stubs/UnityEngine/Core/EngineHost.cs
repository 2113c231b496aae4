// The stand-in's host surface (not Unity API): steps frames, injects input and application messages, hears scene loads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static event Action<string> SceneLoaded;

        public static List<string> Log { get; } = new List<string>();

        public static string LoadedLevelName
        {
            get { return Engine.levelName; }
        }

        internal static void RaiseSceneLoaded(string name)
        {
            if (SceneLoaded != null)
                SceneLoaded(name);
        }

        public static void Reset()
        {
            Engine.Reset();
            Input.Reset();
            GUI.clickLabel = null;
            Log.Clear();
            SceneLoaded = null;
            MediaHost.Reset();
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
                Engine.Frame();
        }

        public static bool StepUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                    return true;
                Engine.Frame();
            }
            return condition();
        }

        public static void Touch(Vector2 screenPos, TouchPhase phase)
        {
            Input.AddTouch(0, screenPos, phase, null);
        }

        public static void TouchCollider(Collider c)
        {
            Vector2 center = new Vector2(Screen.width / 2f, Screen.height / 2f);
            Input.AddTouch(0, center, TouchPhase.Began, c);
            Input.AddTouch(1, center, TouchPhase.Ended, c);
        }

        public static void PressKey(KeyCode k)
        {
            Input.Next(0).keys.Add(k);
        }

        public static void ClickGUIButton(string label)
        {
            GUI.clickLabel = label;
        }

        public static void TypeInGUITextField(string text)
        {
            GUI.typedText = text;
        }

        public static void Click(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogWarning("EngineHost.Click: " + go.name + " is inactive, not clicked");
                return;
            }
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }

        public static void ApplicationPause(bool paused)
        {
            Engine.SendToAll("OnApplicationPause", paused);
        }

        public static void ApplicationFocus(bool focused)
        {
            Engine.SendToAll("OnApplicationFocus", focused);
        }

        public static void ApplicationQuit()
        {
            Engine.SendToAll("OnApplicationQuit", null);
        }
    }
}
