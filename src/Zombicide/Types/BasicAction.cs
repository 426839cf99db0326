/*
 * Base for a scene action: Execute runs the Execution hook, which is empty here.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Types
{
	public abstract class BasicAction : MonoBehaviour
	{
		public virtual void Execute()
		{
			this.Execution();
		}

		protected virtual void Execution()
		{
		}

		protected virtual void Start()
		{
		}
	}
}
