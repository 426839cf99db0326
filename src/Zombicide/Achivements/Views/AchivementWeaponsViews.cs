/*
 * Builds the on-screen state of a have_weapon achievement: its requirement, its progress and its
 * localized name and description. The first relation ID selects a non-hidden weapon and the second
 * selects a rarity. Their localized names go, with the numbers, into FormatAchivementRelatedText.
 * Progress comes from AchivementWeaponsHandler, either for the one linked weapon or across all
 * weapons when no weapon is linked. A null achievement or an uninitialized backend yields an
 * empty, default state.
 */
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Achivements;
using Selrolor.Zombicide.Backend.Inventories.Achievements;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Weapons;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Achivements.Handlers;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.UI;
using System.Collections.Generic;
using Selrolor.Zombicide.Types;

namespace Selrolor.Zombicide.Achivements.Views
{
    public class AchivementWeaponsViews : AchivementView
    {
		public AchivementWeaponsViews()
		{
		}

		public override bool IsFittableType( ConstantsAchievements.Type type )
		{
			return type == ConstantsAchievements.Type.have_weapon;
		}

		public override AchivementViewState GetAchivementViewState( IBackendAchievement achievement )
		{
			AchivementViewState result = new AchivementViewState();

			if( achievement == null )
			{
				return result;
			}

			if( !IsBackendInitialized )
			{
				return result;
			}

			IBackendWeapon weaponToUnlock = null;

			// Only unhidden weapons are searched. If none matches the ID, weaponToUnlock stays
			// null and is still passed to the handler below.
			if( !string.IsNullOrEmpty( achievement.FirstRelationID ) )
			{
				weaponToUnlock = BackendData.Weapons.GetUnhidedWeapons()
				                            .FirstOrDefault( weaponItem => { 
					return string.Equals( achievement.FirstRelationID, weaponItem.StaticInfo.Id ); 
				} ) as IBackendWeapon;
			}

			IRarity rarityToUnlock = null;

			if( !string.IsNullOrEmpty( achievement.SecondtRelationID ) )
			{
				// Null is given as the fallback, so an unknown rarity ID leaves rarityToUnlock and
				// rarityToUnlockName null.
				rarityToUnlock = BackendData.Rarities.GetValueSafely( 
					achievement.SecondtRelationID, 
					(IRarity)null 
				);
			}

			string baseAchievementName = 
				achievement.Properties.GetStringSafely( "loc_name" )
				           .Localize( string.Empty );

			string baseAchievementDescription = 
				achievement.Properties.GetStringSafely( "loc_description" )
				           .Localize( string.Empty );

			string weaponToUnlockName = 
				(weaponToUnlock != null) 
				? weaponToUnlock.StaticInfo.Properties.GetStringSafely( "loc_name" )
				                .Localize( weaponToUnlock.StaticInfo.Name ) 
				: null;
			
			string rarityToUnlockName = 
				(rarityToUnlock != null) 
				? rarityToUnlock.Properties.GetStringSafely( "loc_name" )
				                .Localize( rarityToUnlock.Name ) 
				: null;

			int achievementMainValue = AchivementWeaponsHandler.GetAchivementRelatedMainValue( achievement );

			int achievementCurrentProgress = 0;
			int achievementRequirement = 0;

			BackendInventoryAchievementState achievementInventoryState = achievement.GetAchievementState();

			// A linked weapon is measured on its own against the main value.
			if( !string.IsNullOrEmpty( achievement.FirstRelationID ) )
			{
				achievementRequirement = achievementMainValue;

				achievementCurrentProgress = 
					AchivementWeaponsHandler.GetAchivementRelatedCheckedValue( achievement, weaponToUnlock );
			}
			else
			{
				// With no linked weapon, every weapon's checked value is gathered and the
				// inventory requirement chooses the scoring mode.
				IEnumerable<int> allWeaponsChecked = 
					AchivementWeaponsHandler.GetAchivementRelatedFilteredCheckedValues( achievement, BackendData.Weapons );

				// Single-target mode: progress is the best value any weapon reached. For example,
				// values {2, 5, 3} give progress 5 against the main value.
				if( achievementInventoryState.Requirement <= 1 )
				{
					achievementRequirement = achievementMainValue;
					achievementCurrentProgress = allWeaponsChecked.Max();
				}
				else
				{
					// Count mode: the inventory requirement is the number of weapons needed, and
					// progress counts weapons at or above the main value. For example, main value
					// 3 with values {2, 5, 3} gives progress 2.
					achievementRequirement = achievementInventoryState.Requirement;

					achievementCurrentProgress = 
						allWeaponsChecked.Count( value => achievementMainValue <= value );
				}
			}

			result.Requirement = achievementRequirement;
			result.Progress = achievementCurrentProgress;

			// Name and description get identical arguments, so both texts show the same numbers.
			result.Name = FormatAchivementRelatedText( 
				baseAchievementName, 
				result.Requirement, 
				result.Progress, 
				weaponToUnlockName, 
				rarityToUnlockName, 
				achievementMainValue
			);

			result.Description = FormatAchivementRelatedText( 
				baseAchievementDescription, 
				result.Requirement, 
				result.Progress, 
				weaponToUnlockName, 
				rarityToUnlockName, 
				achievementMainValue
			);

			return result;
		}
    }
}
