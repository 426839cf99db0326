/*
 * Switch that chooses a variant by the layout's Promopack value. It falls back to Promopacks.promo
 * when no layout is installed. The variants come from the serialized array, and the sealed nested
 * class is that array's concrete serializable element type.
 */
using System;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.UI;
using Selrolor.Zombicide.UI;
using UnityEngine;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.UI.Promopacks
{
    public class UIPromopackSwitch : UISwitch<IBackendUILayoutPromopack, ConstantsPromopacks.Promopacks>
    {
        [SerializeField]
        private UIPromopackVarian[] _variants;

        protected override ConstantsPromopacks.Promopacks GetValue()
        {
            return Data?.Promopack ?? ConstantsPromopacks.Promopacks.promo;
        }

        protected override UISwitchVarian<ConstantsPromopacks.Promopacks>[] GetVariants()
        {
            return _variants;
        }

        [Serializable]
        public sealed class UIPromopackVarian : UISwitchVarian<ConstantsPromopacks.Promopacks>
        {
        }
    }
}
