using System;

namespace Selrolor.Zombicide
{
	/// <summary>
	/// Script execution order of a component (the lower, the earlier its Awake, Start and Update run)
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class ScriptExecutionOrderAttribute : Attribute
	{
		public ScriptExecutionOrderAttribute(int order)
		{
			Order = order;
		}

		public int Order { get; private set; }
	}
}
