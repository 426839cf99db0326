/*
 * Binds each of the character's board skills, in order, to the lock widget at the same index and
 * refreshes it; nothing happens until Data is set.
 */
using Selrolor.Zombicide.Ingame.Characters.Skills;
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UICharacterIngameAbilitesLocksList : UIView<IBoardCharacter>
    {
        [UnityEngine.SerializeField]
        private UIOnBoardSkillLock[] _locks;

        public override void Refresh()
        {
            if (Data == null)
            {
                return;
            }

            BoardSkill[] allSkills = Data.Skills.GetAllSkills();

            // The loop follows the skill count, so _locks needs at least that many entries; extra
            // locks are left untouched.
            for (int i = 0; i < allSkills.Length; i++)
            {
                UIContainer<BoardSkill>.InstallInChildren(_locks[i].transform, allSkills[i]);
                _locks[i].Refresh();
            }
        }
    }
}
