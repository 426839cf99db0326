// Stand-in for UnityEngine.EventSystems (Unity UI): EventSystem and the input modules. Nothing reads real input: a test presses UI by
// invoking its events (Button.onClick.Invoke()) or by calling a handler with a PointerEventData.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();

        [SerializeField] int m_DragThreshold = 10;

        // the last enabled one
        public static EventSystem current
        {
            get
            {
                systems.RemoveAll(s => s == null);
                return systems.Count > 0 ? systems[systems.Count - 1] : null;
            }
        }

        public int pixelDragThreshold { get { return m_DragThreshold; } set { m_DragThreshold = value; } }

        protected override void OnEnable()
        {
            base.OnEnable();
            systems.Remove(this);
            systems.Add(this);
        }

        protected override void OnDisable()
        {
            systems.Remove(this);
            base.OnDisable();
        }

        void Update()
        {
            var module = GetComponent<BaseInputModule>();
            if (module != null && module.isActiveAndEnabled) module.Process();
        }
    }

    public class BaseInput : UIBehaviour
    {
        public virtual int touchCount { get { return Input.touchCount; } }
    }

    public abstract class BaseInputModule : UIBehaviour
    {
        BaseInput inputOverride;

        public BaseInput input
        {
            get
            {
                if (inputOverride == null) inputOverride = GetComponent<BaseInput>() ?? gameObject.AddComponent<BaseInput>();
                return inputOverride;
            }
        }

        public abstract void Process();
    }

    // processes nothing: no pointer events come from the blank input
    public class StandaloneInputModule : BaseInputModule
    {
        public override void Process() { }
    }
}
