/*
 * Describes a skill entity by group, mode, icon, a main value and free-form custom values keyed by
 * string.
 */
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Types
{
	public interface ISkill : IEntity
	{
		IDictionary<string, object> CustomValues { get; }
		string Group { get; }
		int MainValue { get; }
		string Mode { get; }
		string Icon { get; }
	}
}
