/*
 * Closes the running application when the action executes.
 */
using UnityEngine;
using Selrolor.Zombicide.Types;

namespace Selrolor.Zombicide.Actions
{
	public class QuitApplicatonAction : BasicAction
	{
		protected override void Execution() => Application.Quit();
	}
}
