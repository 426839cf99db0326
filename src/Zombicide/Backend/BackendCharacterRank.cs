/*
 * Builds a character rank from a server record. The ability level numbers and the star count come
 * from the dictionary, and the rank number comes from the entity id. Ability level objects are
 * resolved on first read by pairing each linked ability with its level number by position, and the
 * result is cached. TryGetSkill searches those resolved levels for the first skill whose group
 * matches the requested skill's id.
 */
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using UnityEngine;

namespace Selrolor.Zombicide.Backend {
	public class BackendCharacterRank : BackendEntity, ICharacterRank {
		#region private fields

		private const string PROPERTY_KEY_FOR_ABILITIES_LEVELS = "abilities_levels";
		private const string PROPERTY_KEY_FOR_STARS_COUNT = "stars_count";

		private BackendLazyLinksList<IAbility> abilitiesLazyLinks;
		private List<int> abilitiesLevels;
		private List<IAbilityLevel> abilityLevel;

		#endregion

		#region constructor

		public BackendCharacterRank(IDictionary<string, object> serverResource,
			Selrolor.Playlive.BaseResource serverTradableResource, BackendLazyLinksList<IAbility> lazyAbilities)
			: base(serverTradableResource) {
			this.abilitiesLazyLinks = lazyAbilities;
			this.abilitiesLevels = BackendHelpers.GetIntsListSafely(serverResource, PROPERTY_KEY_FOR_ABILITIES_LEVELS);
			var starsCount = BackendHelpers.GetIntSafely(serverResource, PROPERTY_KEY_FOR_STARS_COUNT);
			// A missing or unparsable star count becomes 0 instead of leaving the rank without a
			// value.
			this.StarsCount = starsCount.HasValue ? starsCount.Value : 0;
			// Parses the part of the id returned by GetLastPartOfString for the "_" separator;
			// when that part is not a number, Number falls back to 0.
			var idNumber = BackendHelpers.ParseIntSafely(BackendHelpers.GetLastPartOfString(this.Id, "_"));
			this.Number = idNumber.HasValue ? idNumber.Value : 0;
		}

		#endregion

		#region interface implementation

		public IList<IAbilityLevel> AbilitiesLevels {
			get {
				// Built once. An empty list is cached too, so abilities that resolve later are not
				// picked up.
				if (this.abilityLevel != null) {
					return this.abilityLevel;
				}

				this.abilityLevel = new List<IAbilityLevel>();

				var abilities = this.abilitiesLazyLinks.Values;
				if (abilities != null && this.abilitiesLevels != null) {
					// Pairs abilities and level numbers by index and ignores the extra entries of
					// the longer list; for example, 4 abilities and 3 level numbers give at most 3
					// pairs.
					var upperLimit = Mathf.Min(abilities.Count, this.abilitiesLevels.Count);
					for (var i = 0; i < upperLimit; i++) {
						var ability = abilities[i];
						var level = this.abilitiesLevels[i];

						// Level numbers are 1-based, so level 2 takes Levels[1]. A level of 0 or
						// less, or one beyond the ability's level count, is skipped, so result
						// positions can stop matching ability positions.
						if (ability == null || level <= 0 || level > ability.Levels.Length) {
							continue;
						}

						this.abilityLevel.Add(ability.Levels[level - 1]);
					}
				}

				return this.abilityLevel;
			}
		}

		public IList<int> AbilitiesLevelsNumbers {
			get { return this.abilitiesLevels; }
		}

		public ISkill TryGetSkill(ConstantsSkills.Skill skill) {
			var skillId = ConstantsSkills.GetSkillId(skill);

			// Returns the first match in ability order and then skill order, or null when no skill
			// has that group id.
			for (var i = 0; i < this.AbilitiesLevels.Count; i++) {
				if (this.AbilitiesLevels[i] == null) {
					continue;
				}

				for (var j = 0; j < this.AbilitiesLevels[i].Skills.Count; j++) {
					if (this.AbilitiesLevels[i].Skills[j] == null) {
						continue;
					}

					if (this.AbilitiesLevels[i].Skills[j].Group == skillId) {
						return this.AbilitiesLevels[i].Skills[j];
					}
				}
			}

			return null;
		}

		public int StarsCount { get; private set; }

		public int Number { get; private set; }

		#endregion
	}
}
