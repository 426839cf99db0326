// Stand-in for UnityEngine.UI (Unity UI): InputField, holding its text. No keyboard: a test types by setting text;
// ActivateInputField gives it the focus (isFocused) until it is disabled.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [SerializeField] string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }

        public bool isFocused { get; private set; }

        public void ActivateInputField()
        {
            if (IsActive() && IsInteractable()) isFocused = true;
        }

        protected override void OnDisable()
        {
            isFocused = false;
            base.OnDisable();
        }
    }
}
