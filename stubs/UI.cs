// Stand-in for the Unity engine's UI API (UnityEngine.EventSystems) and for TextMesh Pro (TMPro):
// a plain replacement, written from what src/ calls. The engine itself is not rebuilt.
using System;

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current;
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class EventTrigger
    {
        // The inspector's wiring of an event to its methods.
        public class TriggerEvent
        {
            event Action<BaseEventData> listeners;

            public void AddListener(Action<BaseEventData> call) => listeners += call;
            public void Invoke(BaseEventData eventData) => listeners?.Invoke(eventData);
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}
