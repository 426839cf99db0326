/*
 * When the action runs, sets the bound scavenge state to the difficulty chosen in the inspector;
 * it does nothing when no data is bound.
 */
using Selrolor.Zombicide.Backend.Scavenge;
using Selrolor.Zombicide.Constants;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Scavenge
{
	public class UIScavengeSetDifficultyAction : UIAction<IBackendScavenge>
	{
        [SerializeField] private ConstantsDifficulties.Difficulty _difficulty;

		#region Overrides of UIAction

		protected override void Execution()
		{
		    if(Data == null)
		    {
		        return;
		    }

		    Data.SetDifficulty(_difficulty);
		}

		#endregion
	}
}
