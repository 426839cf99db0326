namespace Selrolor.Zombicide.UI.Constants
{
    /// <summary>
    /// User interface stylization related constants
    /// </summary>
    public static class UIStylizationConstants
    {
        /// <summary>
        /// Animation button click trigger name
        /// </summary>
        public const string BUTTON_CLICK_ANIMATION_TRIGGER = "Click";

		/// <summary>
		/// Button click animator controller resource path
		/// </summary>
		public const string BUTTON_CLICK_ANIMATIOR_CONTROLLER_RESOURECE_PATH = "Animations/UI/UIButton";

		/// <summary>
		/// Action name for clicking button sound
		/// </summary>
		public const string BUTTON_CLICK_SOUND_ACTION_NAME = "ui_button_click";
		
		/// <summary>
		/// Sound type for clicking button sound
		/// </summary>
		public const string BUTTON_CLICK_SOUND_TYPE = "ui_button_click";
    }
}
