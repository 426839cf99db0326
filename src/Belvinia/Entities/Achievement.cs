/*
 * Models an achievement resource on top of its underlying data dictionary. The "content"
 * sub-dictionary is wrapped in a lazily created Content entity, and the Content properties read
 * and write keys in that entity's own Data. Requirement, IsHidden and Points turn the nullable
 * Content fields into plain values, using fixed defaults when content or the field is missing.
 * ToDictionary adds the content on top of the common resource fields that the base class emits.
 */
using System.Collections.Generic;
using Belvinia.Entities;
using System;

namespace Belvinia.Entities
{
	/// <summary>
	/// Achievement model.
	/// </summary>
	[Serializable]
	public class Achievement : Resource
    {
		/// <summary>
		/// Cached Content wrapper; stays null until the "content" dictionary is first read
		/// successfully or a value is assigned.
		/// </summary>
		Content contentInstance = null;

		public Content content
		{
			get
			{
				// Builds the wrapper on first access only; the cached instance is returned
				// afterwards, so the underlying "content" dictionary is not re-read.
				if (this.contentInstance == null)
				{
					var d = this.getAsDict("content");
					// When getAsDict yields null, nothing is cached, so the next read tries the
					// conversion again.
					if (d == null) return null;

					this.contentInstance = new Content();
					// The wrapper reads and writes its fields through this dictionary.
					this.contentInstance.Data = d;
				}
				return this.contentInstance;
			}
			set
			{
				// Keeps the cache and the underlying data in step: the wrapper is cached and its
				// Data dictionary is stored under "content".
				this.contentInstance = value;
				// Assigning null clears both the cache and the stored "content" value.
				if (value == null) this.setValue("content", null);
				else this.setValue("content", value.Data);
			}
		}

        #region Abstract implementation

        /// <summary>
        /// Gets resource type in search format.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public override string TypeInFilter { get { return "Achievement"; } }

        #endregion

        [Newtonsoft.Json.JsonIgnore]
        /// <summary>
        /// Required achievement progress.
        /// </summary>
        public uint Requirement
        {
            get
            {
                // Falls back to 1 when there is no content or no "requirement" value; for example,
                // content without the key gives 1, and requirement 5 gives 5.
                uint defaultValue = (uint) 1;
                if(content == null) return defaultValue;
                return content.requirement != null ? (uint) content.requirement : defaultValue;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        /// <summary>
        /// If achievement must be hidden from unlocked user.
        /// </summary>
        public bool IsHidden
        {
            get
            {
                // Falls back to false, so an achievement is shown unless content explicitly sets
                // is_hidden to true.
                bool defaultValue = false;
                if(content == null) return defaultValue;
                return content.is_hidden != null ? (bool) content.is_hidden : defaultValue;
                
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        /// <summary>
        /// Achievement points for statistics.
        /// </summary>
        public uint Points
        {
            get
            {
                // Falls back to 0 points when content or "points" is missing.
                uint defaultValue = (uint) 0;
                if(content == null) return defaultValue;
                return content.points != null ? (uint) content.points : defaultValue;
                
            }
        }

        #region Dictionary converting
        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            var res = base.ToDictionary(skipNulls);
			// Passes the Content entity itself, whereas Item passes
			// content.ToDictionary(skipNulls).
			AddValueToDictionary("content", this.content, skipNulls, ref res);
			return res;
        }
        #endregion

        #region Nested classes
        /// <summary>
        /// Describes achievement content.
        /// </summary>
        [Serializable]
        public class Content : DictionaryBasedEntity {
            /// <summary>
            /// Achievement name.
            /// </summary>
            public string name
            {
                get { return this.getValueOrDefault<string>("name"); }
                set { this.setValue("name", value); }
            }

            /// <summary>
            /// Achievement description.
            /// </summary>
            public string description
            {
                get { return this.getValueOrDefault<string>("description"); }
                set { this.setValue("description", value); }
            }

            /// <summary>
            /// Required achievement progress.
            /// </summary>
            public uint? requirement
            {
                get { return this.getValueOrDefault<uint?>("requirement"); }
                set { this.setValue("requirement", value); }
            }

            /// <summary>
            /// Cached reward list, filled on the first read of reward.
            /// </summary>
            List<AddedValue> rewardInstance = null;

            /// <summary>
            /// Reward.
            /// </summary>
            public List<AddedValue> reward
            {
                get { 
                    // Converts the "reward" entry into AddedValue objects once; if the conversion
                    // yields null, it is retried on the next read.
                    if (this.rewardInstance == null)
                    {
                        this.rewardInstance = this.convertToList<AddedValue>("reward");
                    }
                    return this.rewardInstance;
                }
                set 
                {
                    this.rewardInstance = value;
                    // Stores the list both in the cache and in the data, so the next read returns
                    // this same list without converting again.
                    this.setValue("reward", value);
                }
            }

            /// <summary>
            /// If achievement must be hidden from unlocked user.
            /// </summary>
            public bool? is_hidden
            {
                get { return this.getValueOrDefault<bool?>("is_hidden"); }
                set { this.setValue("is_hidden", value); }
            }

            /// <summary>
            /// Achievement points for statistics.
            /// </summary>
            public uint? points
            {
				get { return this.getValueOrDefault<uint?>("points"); }
				set { this.setValue("points", value); }
            }

            /// <summary>
            /// Dictionary defining the object.
            /// </summary>
            /// <param name="skipNulls">If true, skips null fields.</param>
            /// <returns>Dictionary.</returns>
            public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
            {
                // Builds a fresh dictionary from the six content fields; reward is emitted as the
                // cached AddedValue list.
                var res = new Dictionary<string, object>();

                AddValueToDictionary("name", this.name, skipNulls, ref res);
                AddValueToDictionary("description", this.description, skipNulls, ref res);
                AddValueToDictionary("requirement", this.requirement, skipNulls, ref res);
                AddValueToDictionary("is_hidden", this.is_hidden, skipNulls, ref res);
                AddValueToDictionary("points", this.points, skipNulls, ref res);
                AddValueToDictionary("reward", this.reward, skipNulls, ref res);

                return res;
            }
        }
        #endregion
    }
}
