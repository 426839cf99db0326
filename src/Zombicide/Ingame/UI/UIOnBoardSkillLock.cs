/*
 * Shows a lock image over a skill icon while the current character still has that skill locked,
 * tinted with the skill's unlock color once the danger level reaches it, else gray. It remembers
 * the last character and lock state so a delayed grow, shake and shrink tween plays when the same
 * character's skill goes from locked to unlocked, or when Refresh(true) is called.
 */
using UnityEngine;
using UnityEngine.UI;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.Ingame.Characters.Skills;
using DG.Tweening;

namespace Selrolor.Zombicide.Ingame.UI
{
	public class UIOnBoardSkillLock : UIImageView<BoardSkill>
    {
        [SerializeField] GameObject _skillCounter;
        private BoardCharacter _lastCharacter;
        private bool _lastState;

        public void Refresh(bool wasUnlocked)
        {
            this.wasUnlocked = wasUnlocked;
            Refresh();
        }

		private bool wasUnlocked = false;

        public override void Refresh()
        {
            if(Data == null)
            {
                UIImage.enabled = false;
                return;
            }

            var character = null != BoardGameController.Instance ? BoardGameController.Instance.BoardPlayerTurn.CurrentCharacter : null;
            if(null == character)
            {
                return;
            }

            bool isActive = false;
            var allLockedSkills = character.Skills.GetAllLockedSkills();
            for (int i = 0; i < allLockedSkills.Length; i++)
			{
				if (allLockedSkills [i].SkillType == Data.SkillType) {
					isActive = true;
					UIImage.enabled = true;
					break;
                }
                else
                {
                    UIImage.enabled = false;
                }
            }

            // With no locked skills the lock hides; otherwise the loop leaves it enabled only on a
            // matching skill type.
            if (allLockedSkills.Length == 0)
            {
                UIImage.enabled = false;
                isActive = false;
            }

            UIImage.color = GetColor();

            if ( isActive )
            {
                UIImage.transform.localScale = Vector3.one;
            }

            if(_skillCounter != null)
            {
                _skillCounter.SetActive(!isActive);
            }

            // Plays on the locked-to-unlocked edge for the same character, e.g. previous refresh
            // locked and this one not; switching characters resets the comparison.
            if (wasUnlocked || (_lastCharacter == character && _lastState && !isActive))
            {
                var sequence = DOTween.Sequence();
                sequence.SetUpdate(false);
                sequence.SetDelay(0.5f);
                // After a 0.5 s delay the lock scales to 1.5 while shaking, then shrinks to zero
                // over 0.2 s; the image is enabled when the sequence starts so it stays visible
                // while animating.
                sequence.Append(transform.DOScale(1.5f,0.5f)).Join(transform.DOShakeRotation(0.5f, new Vector3(0,0,30),20,40,true)).Append(transform.DOScale(0,0.2f)).OnStart(()=> { UIImage.enabled = true; });
            }

            _lastState = isActive;
           _lastCharacter = character;
        }

        Color GetColor()
        {
            var dangerLevel = BoardGameController.Instance.BoardDangerLevel.DangerLevel;
            if (dangerLevel >= Data.UnlockDangerLevel)
            {
               return GeneralHelpers.GetUIColorByDanger(Data.UnlockDangerLevel);
            }

            return Color.gray;
        }
    }
}
