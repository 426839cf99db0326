/*
 * Shared UI constant: the pure green that the dual-weapon dice displays use to mark a boosted
 * stat.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI {
    public static class UIWeaponHelper {
        public static readonly Color STAT_BOOSTED_COLOR = new Color32(0, 255, 0, 255);

    }

}
