/*
 * Event the rewards stack effect runs on each newly shown reward instance.
 */
using Selrolor.Zombicide.Types;

namespace Selrolor.Zombicide.UI.Gachas.Groups.Characters
{
    public sealed class UICharactersGachaOpenRewardsStackEffectOnNextStepBegin : BasicEvent { }
}
