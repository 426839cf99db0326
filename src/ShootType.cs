// Read from the weapon property anim_info.shoot_type
public enum ShootType
{
    single,
    constant
}
