// A plain stand-in for TextMeshPro and Unity UI, not the packages themselves: only the members that
// the game's scripts, the example and the tests call.
using System;
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : Component
    {
        public string text;
        public float fontSize = 36;
    }
}

namespace UnityEngine.UI
{
    /// <summary>A button; the scene wires its click to a script's method.</summary>
    public class Button : Behaviour
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private Action calls;

            public void AddListener(Action call) => calls += call;
            public void Invoke() => calls?.Invoke();
        }
    }
}
