using UnityEngine;

namespace Selrolor.Zombicide.Types
{
	/// <summary>
	/// Action component: executed by a BasicEvent of its object (or of a parent), or called directly
	/// </summary>
	public abstract class BasicAction : MonoBehaviour
	{
		/// <summary>
		/// Executes the action
		/// </summary>
		public virtual void Execute()
		{
			this.Execution();
		}

		/// <summary>
		/// What the action does
		/// </summary>
		protected virtual void Execution()
		{
		}

		protected virtual void Start()
		{
		}
	}
}
