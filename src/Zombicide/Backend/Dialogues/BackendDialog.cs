/*
 * Builds a dialog catalog item from its source dictionary. Each non-null entry of its "messages"
 * list becomes a message object. The message's position in the source list is kept as its index.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Catalogs;

namespace Selrolor.Zombicide.Backend.Dialogues
{
    public class BackendDialog : BackendCatalogItem<IBackendDialoguesCatalog>, IBackendDialog
    {
        private const string PROPERTY_KEY_FOR_MESSAGES = "messages";

        public BackendDialog(IDictionary<string, object> source, IBackendDialoguesCatalog parent, BackendData backendData)
            : base(source, parent)
        {
            var messages = new List<IBackendDialogMessage>();
            IList<IDictionary<string, object>> messagesSources = BackendHelpers.GetDictionariesListSafely(source, PROPERTY_KEY_FOR_MESSAGES);
            if (messagesSources != null)
            {
                for (int i = 0; i < messagesSources.Count; i++)
                {
                    // Null entries are skipped, but i still counts source positions. For example,
                    // sources [a, null, b] give messages with indices 0 and 2.
                    if (messagesSources[i] != null)
                    {
                        messages.Add(new BackendDialogMessage(messagesSources[i], i, this, backendData));
                    }
                }
            }
            // A missing or empty "messages" list leaves Messages as an empty list rather than
            // null.
            this.Messages = messages;
        }

        public IList<IBackendDialogMessage> Messages { get; private set; }
    }
}
