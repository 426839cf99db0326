/*
 * Destroys a target object after the configured delay. If no target was assigned by Start, it
 * targets its own GameObject.
 */
using UnityEngine;
using Selrolor.Zombicide.Types;
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.Actions
{
	public class DestroyGameAction : BasicAction
    {
		public float delay = 0.0f;
        
		public Object targetObject = null;

		protected override void Execution()
		{
			Destroy( targetObject, delay );
			// The reference is cleared once destruction has been scheduled.
			targetObject = null;
		}

		protected override void Start()
		{
            if (targetObject == null)
				targetObject = gameObject;

			base.Start();

		}
	}
}
