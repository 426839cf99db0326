using System;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Achivements;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.Achivements
{
    /// <summary>
    /// Works out how achievements of some types are shown: name, description, progress and requirement
    /// </summary>
    public abstract class AchivementView : MonoBehaviour
    {
        /// <summary>
        /// Gets whether the backend is initialized
        /// </summary>
        protected bool IsBackendInitialized
        {
            get { return Singleton<BackendManager>.Instance != null && Singleton<BackendManager>.Instance.IsInitialized; }
        }

        /// <summary>
        /// Gets the backend data (null without a backend)
        /// </summary>
        protected BackendData BackendData
        {
            get { return Singleton<BackendManager>.Instance != null ? Singleton<BackendManager>.Instance.Data : null; }
        }

        /// <summary>
        /// Whether the view shows achievements of this type
        /// </summary>
        public abstract bool IsFittableType(ConstantsAchievements.Type type);

        /// <summary>
        /// Gets how the achievement is shown
        /// </summary>
        public abstract AchivementViewState GetAchivementViewState(IBackendAchievement achievement);

        /// <summary>
        /// Fills a localized text: {0} requirement, {1} progress, {2} first relation name, {3} second relation name, {4} main value
        /// </summary>
        public static string FormatAchivementRelatedText(string text, int requirement, int progress, string firstRelationName, string secondRelationName, int mainValue)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            try
            {
                return string.Format(text, requirement, progress, firstRelationName ?? string.Empty, secondRelationName ?? string.Empty, mainValue);
            }
            catch (FormatException)
            {
                return text;
            }
        }
    }
}
