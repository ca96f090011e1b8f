// Plain stand-in for the engine's UI, events, pointer events and scene manager: they hold what the
// scripts set; a Button's onClick runs when the host taps it; LoadScene takes effect at the end of the frame.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }

        internal UnityEvent Copy()
        {
            var c = (UnityEvent)System.Activator.CreateInstance(GetType());
            c.listeners.AddRange(listeners);
            return c;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic { public string text = ""; }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;
    }

    public class CanvasScaler : Behaviour { public float matchWidthOrHeight; }
    public class Outline : Behaviour { public Color effectColor; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        /// <summary>
        /// Every Scene value reports the current scene's name in this stub, even a default one,
        /// whereas a Scene in Unity reports the name of the scene it refers to.
        /// </summary>
        public string name => Engine.sceneName;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestScene(sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene();
    }
}
