/*
 * Lists achievement groups in priority order. Groups holding an earned but unclaimed achievement
 * come first, partly received groups next and fully received groups last, with ties broken by Id.
 * GetEnumerator feeds the data in that order. _elements tracks live views through the instantiate
 * and destroy callbacks, so SortElements can reorder existing views by moving each one to the last
 * sibling in sorted order.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Achivements;
using Selrolor.Zombicide.Backend.Inventories.Achievements;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DataSets;

namespace Selrolor.Zombicide.UI.Gachas.Lists
{
	public sealed class UIAchievementsGroupsListController : UIDataSetController<IBackendAchievementGroup>
	{
		private readonly List<IUIDataSetElementView> _elements = new List<IUIDataSetElementView>();

		public override void OnElementInstantiate(IUIDataSetElementView view)
		{
			base.OnElementInstantiate(view);
			_elements.Add(view);
		}

		public override void OnElementDestroy(IUIDataSetElementView view)
		{
			_elements.Remove(view);
			base.OnElementDestroy(view);
		}

		public void SortElements()
		{
			// Views whose data is not an achievement group cast to null, and the comparer places
			// those first.
			var sortedList = _elements.OrderBy(item => (item.Data as IBackendAchievementGroup), new AchivementGroupsComparer());
			foreach (var element in sortedList)
			{
				element.Instance.SetAsLastSibling();
			}
		}

		public override IEnumerator GetEnumerator()
		{
			return (Data != null)
				? Data.OrderBy(item => item, new AchivementGroupsComparer()).GetEnumerator()
				: Enumerable.Empty<IBackendAchievementGroup>().GetEnumerator();
		}

		private class AchivementGroupsComparer: IComparer<IBackendAchievementGroup>
		{
			public int Compare(IBackendAchievementGroup x, IBackendAchievementGroup y)
			{
				if (x == null && y == null)
				{
					return 0;
				}
				// A null group sorts before any non-null group.
				if (x == null)
				{
					return -1;
				}
				if (y == null)
				{
					return 1;
				}

				int xSortIndex = DefineSortIndex(x);
				int ySortIndex = DefineSortIndex(y);

				return (xSortIndex == ySortIndex)
					? x.Id.CompareTo(y.Id)
					: xSortIndex.CompareTo(ySortIndex);
			}

			/// <summary>
			/// The result is -1 at the first achieved but unreceived achievement, 1 if all are
			/// received, and 0 otherwise. Received, received, unachieved gives 0. An empty group
			/// gives 1, since 0 equals a count of 0.
			/// </summary>
			private int DefineSortIndex(IBackendAchievementGroup achievementsGroup)
			{
				int receivedCount = 0;
				foreach (var achievement in achievementsGroup.Achievements)
				{
					BackendInventoryAchievementState achievementState = achievement.GetAchievementState();
					if (achievementState.IsAchieved &&
						achievementState.IsReceived == false)
					{
						return -1;
					}

					if (achievementState.IsReceived)
					{
						receivedCount++;
					}
				}

				return (receivedCount == achievementsGroup.Achievements.Count)
					? 1
					: 0;
			}
		}
	}
}
