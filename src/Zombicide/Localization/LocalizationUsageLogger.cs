/*
 * Holds a serialized text asset of localization keys and has no behaviour of its own.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Localization
{
    /// <summary>
    /// Логер использования локализации
    /// </summary>
    public class LocalizationUsageLogger : MonoBehaviour
    {
        [SerializeField]
        private TextAsset localizationKeys;
    }
}
