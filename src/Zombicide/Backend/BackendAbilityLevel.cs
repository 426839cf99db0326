/*
 * Builds one level of an ability from a server dictionary: number, name, description, free-form
 * properties and a list of skill ids. Skill ids are resolved into ISkill objects only when Skills
 * is read, looking them up in backendData.Skills.
 */
using System;
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;
using Zenject;

namespace Selrolor.Zombicide.Backend
{
	public class BackendAbilityLevel : IAbilityLevel
	{
		private const string PROPPERTY_KEY_FOR_SKILLS = "skills";

		public BackendAbilityLevel(IDictionary<string, object> serverResource, BackendData backendData, int levelNumber)
		{
			// The number comes from the caller, which passes the level's one-based position, not
			// from the server data.
			Number = levelNumber;
			Description = BackendHelpers.GetStringSafely(serverResource, "description");
			Name = BackendHelpers.GetStringSafely(serverResource, "name");

			// Without a "skills" list lazySkills stays null and Skills returns a new empty list
			// instead.
			List<object> serverSkills = BackendHelpers.GetListSafely(serverResource, PROPPERTY_KEY_FOR_SKILLS);
			if(null != serverSkills)
			{
				// Walking backwards lets RemoveAt drop entries without shifting the ones not yet
				// checked. Example: ["a", null, "", "b"] becomes ["a", "b"].
				for(int index = serverSkills.Count - 1; index >= 0; index--)
				{
					if(null == serverSkills[index] || string.IsNullOrEmpty(serverSkills[index].ToString()))
					{
						serverSkills.RemoveAt(index);
					}
				}
				// Remaining entries are turned into id strings and resolved against the skills
				// catalog later.
				lazySkills = new BackendLazyLinksList<ISkill>(serverSkills.ConvertAll<string>(Convert.ToString), backendData.Skills);
			}

			Properties = BackendHelpers.GetDictionarySafely(serverResource, "properties");
		}

		private BackendLazyLinksList<ISkill> lazySkills;

		public int Number { get; private set; }

		public IDictionary<string, object> Properties { get; private set; }

		public string Description { get; private set; }

		public string Name { get; private set; }

		/// <summary>
		/// With no skill list, each read returns a fresh empty list, so changes made to it are not
		/// kept.
		/// </summary>
		public IList<ISkill> Skills => null != lazySkills ? lazySkills.Values : (IList<ISkill>)new List<ISkill>();
	}
}
