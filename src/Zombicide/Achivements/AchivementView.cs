/*
 * Base for views that present one kind of achievement. Subclasses state which types they accept
 * and build the view state, and the shared helpers read the backend and fill text templates.
 */
using System;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Achivements;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.Achivements
{
    public abstract class AchivementView : MonoBehaviour
    {
        /// <summary>
        /// Both properties handle a missing BackendManager by giving false or null instead of
        /// throwing.
        /// </summary>
        protected bool IsBackendInitialized
        {
            get { return Singleton<BackendManager>.Instance != null && Singleton<BackendManager>.Instance.IsInitialized; }
        }

        protected BackendData BackendData
        {
            get { return Singleton<BackendManager>.Instance != null ? Singleton<BackendManager>.Instance.Data : null; }
        }

        public abstract bool IsFittableType(ConstantsAchievements.Type type);

        public abstract AchivementViewState GetAchivementViewState(IBackendAchievement achievement);

        // {0} requirement, {1} progress, {2} first relation name, {3} second relation name, {4} main value
        public static string FormatAchivementRelatedText(string text, int requirement, int progress, string firstRelationName, string secondRelationName, int mainValue)
        {
            // A null or empty template gives an empty string.
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            try
            {
                // Null names become empty strings. Example: "{1}/{0}" with requirement 10 and
                // progress 3 gives "3/10". A template with a bad placeholder such as "{5}" is
                // returned unformatted instead of throwing.
                return string.Format(text, requirement, progress, firstRelationName ?? string.Empty, secondRelationName ?? string.Empty, mainValue);
            }
            catch (FormatException)
            {
                return text;
            }
        }
    }
}
