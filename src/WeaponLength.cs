/// <summary>
/// Length of a weapon held by a survivor (weapon property anim_info.length)
/// </summary>
public enum WeaponLength
{
    none,
    l_short,
    l_medium,
    l_long
}
