/*
 * Marks an inside card and holds the rarity it was built for.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide
{
    public class UIMissionPassInsideCard : MonoBehaviour
    {
        public IRarity Rarity;
    }
}
