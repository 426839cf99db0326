/*
 * Inherits the door info click handling but always shows the barricade message key.
 */
namespace Selrolor.Zombicide.Ingame.UI
{
    public class OnBoardBarricadeInfoDisplayer : OnBoardDoorInfoDisplayer
    {
        private const string BARRICADE_MESSAGE_ID = "lo_ig_board_info_barricade";

        protected override string GetMessageId()
        {
            return BARRICADE_MESSAGE_ID;
        }
    }
}
