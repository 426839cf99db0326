/*
 * Picks and shows short localized speech lines above board characters when game events ask for
 * them. At game start it loads each character's lines per speech type from localization and the
 * per-type chances from backend data. The handler classes call TriggerMessage, which checks a
 * per-character and per-zone lock, rolls the chance, and spawns a pooled view under the character
 * for a fixed time. Both locks are released when the delayed callback despawns the view.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Localization;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Ingame.CharacterSpeeches
{
    public class BoardCharacterSpeechesManager
    {
        #region Constants

        /// <summary>
        /// Seconds a speech stays visible, which is also how long its character and zone stay
        /// locked.
        /// </summary>
        private const float SPEECH_MESSAGE_SHOW_TIME = 6f;

        #endregion
        
        #region Readonly & Static Fields
        
        private readonly BoardGameController boardController;
        private readonly BoardCharacterSpeechesView.Pool speechesPool;

        /// <summary>
        /// Per-type chance thresholds from the backend, compared against a roll in 0 to 1; left
        /// null when backend speech data is absent.
        /// </summary>
        private Dictionary<ConstantsIngameSpeeches.Type, float> messagesProbabilites;
        /// <summary>
        /// Built only when OnGameStart fires, so TriggerMessage depends on the game having started
        /// first.
        /// </summary>
        private Dictionary<BoardCharacter, Dictionary<ConstantsIngameSpeeches.Type, string[]>> charactersMessages;
        
        
        #endregion
        
        #region Non - Readonly Fields
        
        /// <summary>
        /// Characters currently showing a speech; a character in this list cannot start another
        /// one.
        /// </summary>
        private List<BoardCharacter> talkingCharacters = new List<BoardCharacter>();
        /// <summary>
        /// Zones that had a speaking character when its speech began, so two characters in one zone
        /// never talk over each other.
        /// </summary>
        private List<BoardZone> talkingZones = new List<BoardZone>();
        
        #endregion

        #region Constructors

        public BoardCharacterSpeechesManager(BoardGameController boardController, BoardCharacterSpeechesView.Pool speechesPool)
        {
            this.boardController = boardController;
            this.speechesPool = speechesPool;
            // Loading waits for game start, presumably when BoardCharacters is filled.
            boardController.OnGameStart += Initialize;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs the gates in order (lock, known character, known type, chance roll, non-empty
        /// lines), then spawns one random line.
        /// </summary>
        public void TriggerMessage(ConstantsIngameSpeeches.Type type, BoardCharacter character)
        {
            var characterZone = character.GetZone();
            // The zone is read now and kept for the callback, so if the character moves, its
            // starting zone stays locked until the speech ends.
            if (talkingCharacters.Contains(character) || talkingZones.Contains(characterZone))
            {
                return;
            }
            
            if (!charactersMessages.ContainsKey(character))
            {
                Debug.LogWarning("[IG][CharacterSpeeches] No messages defined for this character: " + character);
                return;
            }
            
            // Types without a localization key were never added for this character, so they are
            // silently skipped.
            if (!charactersMessages[character].ContainsKey(type))
            {
                return;
            }

            // Both bounds are inclusive; with a threshold of 0.25, rolls from 0 to 0.25 speak,
            // about one time in four.
            float probability = UnityEngine.Random.Range(0f, 1f);
            if (probability > messagesProbabilites[type])
            {
                return;
            }

            var possibleMessages = charactersMessages[character][type];
            if (possibleMessages == null || possibleMessages.Length <= 0)
            {
                return;
            }

            // The integer overload excludes the upper bound, so with 3 lines the index is 0, 1 or
            // 2.
            int messageId = UnityEngine.Random.Range(0, possibleMessages.Length);

            var newSpeach = speechesPool.Spawn(possibleMessages[messageId]);
            // Parenting to the character with a zero local position makes the bubble follow the
            // character.
            newSpeach.transform.SetParent(character.transform);
            newSpeach.transform.localPosition = Vector3.zero;
            
            talkingCharacters.Add(character);
            talkingZones.Add(characterZone);

            // The lock entries are removed only inside this callback, so the lists stay tied to
            // the spawned view.
            DOVirtual.DelayedCall(SPEECH_MESSAGE_SHOW_TIME,
                () =>
                {
                    speechesPool.Despawn(newSpeach);
                    talkingCharacters.Remove(character);
                    talkingZones.Remove(characterZone);
                });
        }
        
        private void Initialize()
        {
            // Depends on the singleton backend manager and its data being present.
            messagesProbabilites = BackendManager.Instance != null && BackendManager.Instance.Data.IngameSpeeches != null
                ? BackendManager.Instance.Data.IngameSpeeches.SpeechesProbabilities
                : null;
            
            charactersMessages = new Dictionary<BoardCharacter, Dictionary<ConstantsIngameSpeeches.Type, string[]>>();
            var charactersList = boardController.BoardCharacters;
            foreach (var character in charactersList)
            {
                var messagesForCharacter = new Dictionary<ConstantsIngameSpeeches.Type, string[]>();
                
                // Goes through every speech type for every character, so only key lookups decide
                // which types a character has.
                foreach (ConstantsIngameSpeeches.Type type in Enum.GetValues(typeof(ConstantsIngameSpeeches.Type)))
                {
                    // For the type kills_zombie the key is db_speeches_kills_zombie_ followed by
                    // the character Id.
                    var key = $"db_speeches_{type}_{character.Id}";
                    if (!LocalizationManager.Contains(key))
                    {
                        continue;
                    }

                    var loc = LocalizationManager.Localize(key);
                    // Each line of the localized text is one possible speech; with
                    // RemoveEmptyEntries, "Hi\n\nGo" gives ["Hi", "Go"].
                    var speechesMessages = !string.IsNullOrEmpty(loc)
                        ? loc.Split(new[] {"\r\n", "\n", Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries)
                        : null;
                    // An empty localized string stores null, which TriggerMessage treats as having
                    // nothing to say.
                    messagesForCharacter[type] = speechesMessages;
                }
                charactersMessages.Add(character, messagesForCharacter);
            }
        }

        #endregion
    }
    
}
