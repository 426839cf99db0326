/*
 * Finds a character-class prefab by id, scanning the serialized prefab array for the first one
 * whose CharacterClass component reports that id, or returning null.
 */
using UnityEngine;

namespace Selrolor.Zombicide.PrefabsManager
{
    public class ClassesPrefabs : PrefabsHolder
    {
        public override GameObject GetObjectByID(int id)
        {
            for (int index = 0; index < _prefabsArray.Length; index++)
            {
                if (_prefabsArray[index].GetComponent<CharacterClass>().GetId() == id)
                {
                    return _prefabsArray[index];
                }
            }
            return null;
        }
    }
}
