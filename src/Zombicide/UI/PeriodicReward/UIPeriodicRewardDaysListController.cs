/*
 * Tracks the element views built for a reward's day list. Once every day has a view, it gives each
 * view day data built from the reward state's last and next claim days. Install must run before
 * the last view is instantiated, or the refresh finds no state and does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Backend.PeriodicRewards;
using Selrolor.Zombicide.UI.DataSets;

namespace Selrolor.Zombicide.UI.PeriodicReward
{
	public class UIPeriodicRewardDaysListController : UIDataSetController<IBackendPeriodicRewardDay>, IUIContainer<IBackendPeriodicReward>
	{
		private IBackendPeriodicReward _periodicReward;
		/// <summary>
		/// Views in instantiation order; their count is compared with the data count to detect a
		/// fully built list.
		/// </summary>
		private List<IUIDataSetElementView> _elements = new List<IUIDataSetElementView>();

		public void Install(IBackendPeriodicReward value)
		{
			_periodicReward = value;
		}

		public override void OnElementInstantiate(IUIDataSetElementView view)
		{
			base.OnElementInstantiate(view);

			_elements.Add(view);
			// Refreshes only when the last view arrives; with 7 days, that is on the seventh
			// instantiation.
			if (Data.Count() == _elements.Count)
			{
				RefreshDayData();
			}
		}

		public override void OnElementDestroy(IUIDataSetElementView view)
		{
			_elements.Remove(view);
			base.OnElementDestroy(view);
		}

		public void RefreshDayData(bool lastClaimed = false)
		{
			var state = _periodicReward?.GetPeriodicRewardState();
			if (state == null)
			{
				return;
			}

			foreach (var element in _elements)
			{
				if (!(element.Data is IBackendPeriodicRewardDay data))
				{
					continue;
				}

				var uiData = new UIPeriodicRewardDayData();				
				// With last claim day 3 and next claim day 4, day 3 is current, day 4 is next and
				// days 1 and 2 are claimed.
				if (state.LastClaimDay == data.Day)
				{
					uiData.IsCurrent = true;
				}
				else if (state.NextClaimDay == data.Day)
				{
					uiData.IsNext = true;
				}

				if (data.Day < state.LastClaimDay)
				{
					uiData.IsClaimed = true;
				}
				else if(lastClaimed && data.Day == state.LastClaimDay)
				{
					uiData.IsClaimed = true;
				}

				UIContainer<UIPeriodicRewardDayData>.InstallInChildren(element.Instance, uiData);
			}
		}
	}
}
