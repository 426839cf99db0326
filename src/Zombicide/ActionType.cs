/*
 * Lists the kinds of survivor action, with explicit numeric values. The values are not contiguous:
 * basic actions occupy 0 to 9, Medic is 21, the car and reorganize actions are 90 to 94, and None
 * is 100.
 */
using UnityEngine;

using Selrolor;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide {
    public enum ActionType {
        Basic = 0,

        Move = 1,
        Combat = 2,
        OpenDoor = 3,
        Search = 4,
        Collect = 5,
        Noise = 6,

        Relload = 7,
        DestroyBarricade = 8,
        RescueSurvivor = 9,

        Medic = 21,
        Reorganize = 90,
        GetInCar = 91,
        GetOutCar = 92,
        Drive = 93,
        SwitchPlaces = 94,

        /// <summary>
        /// Set to 100, clear of every other value.
        /// </summary>
        None = 100
    }
}
