using System;

namespace Selrolor.Zombicide
{
	// The lower the order, the earlier Awake, Start and Update run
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
