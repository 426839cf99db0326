/// <summary>
/// Attack animation of a weapon (weapon property anim_info.anim_type)
/// </summary>
public enum AttackAnimType
{
    melee_single,
    melee_dual,
    range_single,
    range_dual
}
