/*
 * Declares a catalog item, belonging to the achievement-groups catalog, that bundles a list of
 * achievements under one achievement type.
 */
using Selrolor.Zombicide.Backend.Catalogs;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Achivements
{
    public interface IBackendAchievementGroup : 
        IBackendCatalogItem<IBackendAchievementGroupsCatalog>
    {
        IList<IBackendAchievement> Achievements { get; }
        Selrolor.Zombicide.Constants.ConstantsAchievements.Type Type { get; }        
    }
}
