// Stand-in for UnityEngine.GUI, GUILayout, GUILayoutUtility, GUILayoutOption and GUISkin (Unity 4 API): nothing is drawn;
// a Button returns true once after EngineHost.ClickGUIButton(label), a TextField the text of EngineHost.TypeInGUITextField once; see README.md.
namespace UnityEngine
{
    public sealed class GUISkin : ScriptableObject
    {
    }

    public sealed class GUILayoutOption
    {
    }

    public class GUIContent
    {
        public GUIContent(string text)
        {
        }
    }

    public class GUI
    {
        internal static string clickLabel;
        internal static string typedText;

        internal static bool Clicked(string label)
        {
            if (clickLabel == null || clickLabel != label)
                return false;
            clickLabel = null;
            return true;
        }

        public static GUISkin skin { get; set; }

        public static bool Button(Rect position, string text)
        {
            return Clicked(text);
        }

        public static void Box(Rect position, string text)
        {
        }

        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }

    public sealed class GUILayout
    {
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
        public static void FlexibleSpace() { }
        public static void Space(float pixels) { }
        public static void Label(string text, params GUILayoutOption[] options) { }
        /// <summary>
        /// TextArea ignores text injected through EngineHost.TypeInGUITextField and returns its
        /// input, unlike TextField below and unlike Unity, which returns the edited text.
        /// </summary>
        public static string TextArea(string text, params GUILayoutOption[] options) { return text; }
        public static string TextField(string text, params GUILayoutOption[] options)
        {
            string typed = GUI.typedText ?? text;
            GUI.typedText = null;
            return typed;
        }

        /// <summary>
        /// Toggle, both SelectionGrid overloads and HorizontalSlider hand back their input
        /// unchanged. Unity instead returns the new value after a click or drag.
        /// </summary>
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }
        public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) { return selected; }
        public static int SelectionGrid(int selected, GUIContent[] content, int xCount, params GUILayoutOption[] options) { return selected; }

        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
        {
            return value;
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return GUI.Clicked(text);
        }
    }

    public sealed class GUILayoutUtility
    {
        public static Rect GetRect(float width, float height)
        {
            // The rect always sits at the origin, unlike Unity, which places the reserved rect
            // within the current layout.
            return new Rect(0f, 0f, width, height);
        }
    }
}
