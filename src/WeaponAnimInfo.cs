/// <summary>
/// Stores a weapon's id, attack animation type, shoot type and length. All four are set once by the
/// constructor and read back through getter methods. Nothing in the class changes them afterwards,
/// so each instance describes one fixed weapon.
/// </summary>
public class WeaponAnimInfo {
    
    private int weaponID;
    private AttackAnimType animType;
    private ShootType shootType;
    private WeaponLength weaponLength;

    public WeaponAnimInfo( int _wepaonId, AttackAnimType _animType, ShootType _shootType, WeaponLength _weaponLength) {
        weaponID = _wepaonId;
        animType = _animType;
        shootType = _shootType;
        weaponLength = _weaponLength;
    }

    public int GetID() {
        return weaponID;
    }

    public AttackAnimType GetAnimType() {
        return animType;
    }

    public ShootType GetShootType() {
        return shootType;
    }

    public WeaponLength GetWeaponLength() {
        return weaponLength;
    }
}
