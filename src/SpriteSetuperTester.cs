/*
 * Applies a sprite set to the SurvivorSkeleton on the same object on every Update, with character
 * id 0.
 */
using Selrolor.Zombicide.Ingame.Characters;
using UnityEngine;

/// <summary>
/// Update also runs in edit mode, so changes show in the editor without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class SpriteSetuperTester : MonoBehaviour
{
    public CharacterInGameSprites spritesToSet;
    
    void Update()
    {
        if (spritesToSet != null)
        {
            GetComponent<SurvivorSkeleton>().SetUpBodyParts(spritesToSet,0);
        }
        else
        {
            // When no set is assigned, a freshly constructed CharacterInGameSprites is applied
            // instead.
            GetComponent<SurvivorSkeleton>().SetUpBodyParts(new CharacterInGameSprites(),0);
        }
    }
}
