// Read from the weapon property anim_info.anim_type
public enum AttackAnimType
{
    melee_single,
    melee_dual,
    range_single,
    range_dual
}
