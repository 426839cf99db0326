/*
 * Pairs a skill type with a lock flag that starts locked and can be changed through SetLocked.
 */
using UnityEngine;

public class Skill
{
    private SkillType.Skill skillType;
    private bool locked;

    public Skill(SkillType.Skill type)
    {
        skillType = type;
        locked = true;
    }

    public SkillType.Skill GetSkillType()
    {
        return skillType;
    }

    public void SetLocked(bool locked)
    {
        this.locked = locked;
    }

    public bool IsLocked()
    {
        return locked;
    }
}
