// Stand-in for the Unity engine's UI and pointer events, which can't run here: what the game's
// scripts, the host and the tests call.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Material material = new Material();
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public struct ColorBlock
    {
        public Color highlightedColor;
    }

    public class Button : Behaviour
    {
        public ColorBlock colors;
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        // The calls that a scene's OnClick list would hold.
        public class ButtonClickedEvent
        {
            private readonly List<Action> calls = new List<Action>();

            public void AddListener(Action call)
            {
                calls.Add(call);
            }

            public void Invoke()
            {
                foreach (var call in calls)
                    call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
