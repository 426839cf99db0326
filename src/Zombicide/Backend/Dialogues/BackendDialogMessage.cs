/*
 * Reads one dialog message from its source dictionary: the raw text key, an optional speaking
 * character, the bubble and character positions, and two prefab names. Its id is built from the
 * parent dialog and the message's index. The character is fetched through a link into the
 * characters catalog when Character is read. Text is localized on every read.
 */
using System;
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Localization;

namespace Selrolor.Zombicide.Backend.Dialogues
{
    public class BackendDialogMessage : BackendId, IBackendDialogMessage
    {
        private const string PROPERTY_KEY_FOR_CHARACTER = "character";
        private const string PROPERTY_KEY_FOR_TEXT = "text";
        private const string PROPERTY_KEY_FOR_BUBBLE_POSITION = "bubble_position";
        private const string PROPERTY_KEY_FOR_CHARACTER_POSITION = "character_position";
        private const string PROPERTY_KEY_FOR_PREFAB = "prefab";
        private const string PROPERTY_KEY_FOR_MESSAGE_PREFAB = "message_prefab";

        private readonly BackendLazyLink<ICharacter> characterLazyLink;
        private readonly string text;

        public BackendDialogMessage(IDictionary<string, object> source, int index, IBackendDialog parent, BackendData backendData)
            : base(GetObjectPath(parent, index))
        {
            this.Parent = parent;
            this.text = BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_TEXT);
            // The shared empty link is used when the source has no "character" key or no backend
            // data was given.
            this.characterLazyLink = BackendHelpers.ContainsKeySafely(source, PROPERTY_KEY_FOR_CHARACTER) && backendData != null
                ? new BackendLazyLink<ICharacter>(BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_CHARACTER), backendData.Characters)
                : BackendLazyLink<ICharacter>.empty;
            this.BubblePosition = GetPosition(BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_BUBBLE_POSITION));
            this.CharacterPosition = GetPosition(BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_CHARACTER_POSITION));
            this.Prefab = BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_PREFAB);
            this.MessagePrefab = BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_MESSAGE_PREFAB);
        }

        public BackendDialogMessageElementPositionType BubblePosition { get; private set; }

        public ICharacter Character
        {
            get { return this.characterLazyLink.Value; }
        }

        public BackendDialogMessageElementPositionType CharacterPosition { get; private set; }

        public IBackendDialog Parent { get; private set; }

        public string MessagePrefab { get; private set; }

        public string Prefab { get; private set; }

        public string Text
        {
            // A null or empty text key gives an empty string. Otherwise the key is localized on
            // every read.
            get { return string.IsNullOrEmpty(this.text) ? string.Empty : LocalizationManager.Localize(this.text); }
        }

        private static BackendDialogMessageElementPositionType GetPosition(string id)
        {
            BackendDialogMessageElementPositionType result;
            // The parse ignores case. A null or unrecognized value gives None, and Enum.TryParse
            // also accepts numeric strings.
            return Enum.TryParse(id, true, out result) ? result : BackendDialogMessageElementPositionType.None;
        }
    }
}
