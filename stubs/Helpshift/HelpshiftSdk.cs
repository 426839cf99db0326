// Stand-in for the Helpshift Unity SDK (Helpshift.HelpshiftSdk, in-app support): support is not
// available offline, so the calls only log that; nothing is shown or sent.
using UnityEngine;

namespace Helpshift
{
    public class HelpshiftSdk
    {
        static HelpshiftSdk instance;

        HelpshiftSdk() { }

        public static HelpshiftSdk getInstance() { return instance ?? (instance = new HelpshiftSdk()); }

        public void install() { }

        /// <summary>
        /// Empty here, so no callback, unread count included, ever reaches the game.
        /// </summary>
        public void registerDelegates() { }

        // no conversation exists offline
        public void requestUnreadMessagesCount(bool isAsync) { }

        public void showConversation() { Debug.LogWarning("[Helpshift] Support conversation not available"); }

        public void showFAQs() { Debug.LogWarning("[Helpshift] FAQs not available"); }
    }
}
