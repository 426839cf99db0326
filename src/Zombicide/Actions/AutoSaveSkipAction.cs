/*
 * Tells the current board game controller's AutoSaveManager to skip saving, and does nothing when
 * there is no controller or no manager.
 */
using UnityEngine;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Types;

namespace Selrolor.Zombicide.Actions
{
    public class AutoSaveSkipAction : BasicAction
    {
		protected override void Execution()
		{
			var autoSaveManager = BoardGameController.Instance != null ? BoardGameController.Instance.AutoSaveManager : null;
			if (autoSaveManager == null)
				return;

			autoSaveManager.SkipSave();
		}	
    }
}
