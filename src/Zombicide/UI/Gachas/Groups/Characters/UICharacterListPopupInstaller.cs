/*
 * Builds the popup's character list from backend data and pushes it into child containers whenever
 * the popup refreshes. Refresh reads the backend singleton, merges playable characters and
 * character bundles into one list, and installs that list in its children.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;
using UnityEngine;
using Selrolor.Zombicide.Backend.Catalogs;

namespace Selrolor.Zombicide.UI.Gachas.Groups.Characters
{
    public sealed class UICharacterListPopupInstaller : UIRefreshable
    {
        public override void Dispose()
        {
            UIContainer<IList<ICharacter>>.InstallInChildren(this, null);
        }

        public override void Refresh()
        {
            base.Refresh();

            BackendManager backend = Singleton<BackendManager>.Instance;
            // Without a backend there is no data to merge, so the refresh stops after the warning
            // and the children keep what they last received.
            if (backend == null)
            {
                Debug.LogWarning(Warning.GetMissingReferenceMsg(null), this);
                return;
            }

            IList<ICharacterListItem> combinedListItems = CombineListItems(backend.Data);
            UIContainer<IList<ICharacterListItem>>.InstallInChildren(this, combinedListItems);
        }

        private IList<ICharacterListItem> CombineListItems(BackendData backendData)
        {
            List<ICharacterListItem> result = new List<ICharacterListItem>();

            // Characters come first, in the order Values yields them, with non-playable ones
            // skipped; bundles are then appended unfiltered, so the result may be empty but is
            // never null.
            foreach (ICharacter character in ((IBackendCatalogGeneric<ICharacter>)backendData.Characters).Values)
            {
                if(!character.StaticInfo.IsPlayable)
                    continue;
                
                result.Add(new GameAssets.Scripts.Backend.Characters.CharacterListItem(character));
            }
            foreach (ICharactersBundle bundle in ((IBackendCatalogGeneric<ICharactersBundle>)backendData.CharactersBundles).Values)
            {
                result.Add(new GameAssets.Scripts.Backend.Characters.CharacterListItem(bundle));
            }

            return result;
        }
    }
}
