/*
 * Carries the API version and commit strings as two key-value fields. Each getter and setter goes
 * straight to the entity's data under a key spelled exactly like the property name, with no
 * caching or conversion.
 */
using System;

namespace Belvinia.Entities
{
    /// <summary>
    /// Entity model used in Get_Version request
    /// </summary>
    [Serializable]
    public class PlatformVersion : DictionaryBasedEntity
    {
        public PlatformVersion() { }

        public string API_VERSION
        {
            get
            {
                return getValueOrDefault<string>("API_VERSION");
            }
            set
            {
                setValue("API_VERSION", value);
            }
        }

        public string GIT_COMMIT
        {
            get
            {
                return getValueOrDefault<string>("GIT_COMMIT");
            }
            set
            {
                setValue("GIT_COMMIT", value);
            }
        }
    }
}
