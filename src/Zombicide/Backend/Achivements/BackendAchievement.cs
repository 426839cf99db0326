/*
 * Wraps one achievement resource from the server and reads its group, two relation ids, main value
 * and type from the resource properties once, at construction. State queries, reward claims and
 * progress updates go to the inventory's achievements service under this achievement's Id. After a
 * claim or progress update resolves, a PropertyChanged with an empty name tells listeners that
 * every property may have changed. GetRewards turns the service's reward list into currency counts
 * by looking up each reward label in the backend data's currency table.
 */
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Constants;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Inventories.Achievements;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using RSG;
using System.Collections.Generic;
using System.ComponentModel;
using ConstantsAchievements = Selrolor.Zombicide.Constants.ConstantsAchievements;

namespace Selrolor.Zombicide.Backend.Achivements
{
	public class BackendAchievement : BackendEntity, IBackendAchievement, INotifyPropertyChanged
	{
	    private const string PROPERTY_KEY_FOR_FIRST_RELATION_ID = "first_relation";
	    private const string PROPERTY_KEY_FOR_SECOND_RELATION_ID = "second_relation";
	    private const string PROPERTY_KEY_FOR_MAIN_VALUE = "main_value";
        
	    private BackendData backendData;
	    private IBackendInventory inventory;
	    
	    public BackendAchievement(
	        Selrolor.Playlive.BaseResource source, 
	        IBackendInventory inventory, 
	        BackendData backendData) 
            : base(source)
	    {
	        this.Group = BackendHelpers.GetStringSafely(source.Properties, "group");
	        this.FirstRelationID = BackendHelpers.GetStringSafely(source.Properties, PROPERTY_KEY_FOR_FIRST_RELATION_ID);
	        this.SecondtRelationID = BackendHelpers.GetStringSafely(source.Properties, PROPERTY_KEY_FOR_SECOND_RELATION_ID);
	        // A missing or unreadable main value becomes 0.
	        this.MainValue = BackendHelpers.GetIntSafely(source.Properties, PROPERTY_KEY_FOR_MAIN_VALUE) ?? 0;
	        this.Type = ConstantsAchievements.GetAchievementTypeById(BackendHelpers.GetStringSafely(source.Properties, "type"));
            this.inventory = inventory;
            this.backendData = backendData;
	    }

	    /// <summary>
	    /// Null when no inventory was supplied. GetAchievementState, ClaimAchievementReward and
	    /// UpdateAchievementProgress use it without checking, so they need an inventory; GetRewards
	    /// checks it first.
	    /// </summary>
	    private IBackendInventoryAchievementsService AchievementService
	    {
	        get { return this.inventory != null ? this.inventory.Achievements : null; }
	    }
	    
	    #region IBackendAchievement implementation

	    public string FirstRelationID { get; private set; }

	    public string Group { get; private set; }

	    public int MainValue { get; private set; }

	    public string SecondtRelationID { get; private set; }

	    public ConstantsAchievements.Type Type { get; private set; }

	    #region Service methods

	    public BackendInventoryAchievementState GetAchievementState()
	    {
	        return this.AchievementService.GetAchievementState(this.Id);
	    }

	    public IPromise<IBackendUpdateAchievementProgressTransaction> ClaimAchievementReward()
	    {
	        return
                this.AchievementService.ClaimAchievementReward(this.Id)
                    .Then((r) =>
                    {
                        // An empty property name is the INotifyPropertyChanged convention for "all
                        // properties changed", so bound views refresh everything once the server
                        // state has moved.
                        this.NotifyPropertyChanged(string.Empty);
                    });
	    }

        public IPromise<IBackendUpdateAchievementProgressTransaction> UpdateAchievementProgress(int progress)
        {
            return
                this.AchievementService.UpdateAchievementProgress(this.Id, progress)
                    .Then((r) =>
                    {
                        this.NotifyPropertyChanged(string.Empty);
                    });
        }

	    public IList<BackendItemCount<ICurrency>> GetRewards()
	    {
            List<BackendItemCount<ICurrency>> result = new List<BackendItemCount<ICurrency>>();

            // Without backend data there is no currency table, so an empty list is returned rather
            // than null.
            if (this.backendData == null)
            {
                return result;
            }

	        if (this.AchievementService == null)
	        {
	            return result;
	        }

	        IList<AddedValue> achieveRewards = this.AchievementService.GetAchievementRewards(this.Id);
	        if (achieveRewards == null)
	        {
	            return result;
	        }

	        foreach (AddedValue reward in achieveRewards)
	        {
	            ICurrency currency;
	            // A reward whose label is not a known currency is skipped, so the result can be
	            // shorter than the service's list.
	            if (this.backendData.Currencies.TryGetValue(reward.ItemLabel, out currency))
	            {
	                result.Add(
	                    new BackendItemCount<ICurrency>()
	                    {
	                        Item = currency,
	                        Count = (int) reward.Quantity,
	                    });
	            }
	        }

	        return result;
	    }

	    #endregion

	    #endregion

	    #region INotifyPropertyChanged implementation

	    public event PropertyChangedEventHandler PropertyChanged;

	    /// <summary>
	    /// This is public so that the groups catalog can raise the refresh after a batch progress
	    /// update it performed on this achievement's behalf.
	    /// </summary>
	    public void NotifyPropertyChanged(string propertyName = "")
	    {
	        if (this.PropertyChanged != null)
	        {
	            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
	        }
	    }

	    #endregion
	}
}
