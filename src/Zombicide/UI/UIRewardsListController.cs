/*
 * Data set controller for lists of counted currency rewards, with no logic of its own.
 */
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DataSets;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI
{
    public class UIRewardsListController : UIDataSetController<BackendItemCount<ICurrency>>
    {
    }
}
