/// <summary>
/// How a ranged weapon shoots (weapon property anim_info.shoot_type)
/// </summary>
public enum ShootType
{
    single,
    constant
}
