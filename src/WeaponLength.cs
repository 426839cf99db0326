// Read from the weapon property anim_info.length
public enum WeaponLength
{
    none,
    l_short,
    l_medium,
    l_long
}
