/*
 * Heals every survivor in the selected zone by the hp property of the acting character's medic
 * skill. PerformeAction spawns a copy of the medic effect prefab in the acting character's own
 * zone and starts a coroutine. That coroutine discards a Search action point, shows the discard
 * over the selected zone and waits one second. It then heals everyone in the zone, waits one more
 * second and finishes the action with zero experience.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.Characters.Skills;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Characters
{
    public class MedicAction : IBoardGameAction
    {
        private const string MEDIC_HEALTH_PROPERTY = "hp";

        private readonly PlayerTurnActions _actionManager;
        private readonly OnBoardMedicEffect _medicEffect;
        private BoardZone _selectedZone;

        public MedicAction(PlayerTurnActions actionManager, OnBoardMedicEffect medicEffect)
        {
            _actionManager = actionManager;
            _medicEffect = medicEffect;
        }

        public void PerformeAction(OnBoardAction boardAction)
        {
            _selectedZone = boardAction.AssignedElement as BoardZone;
            // The effect appears in the character's current zone, not in the selected zone.
            OnBoardMedicEffect effect = Object.Instantiate(_medicEffect);
            effect.ShowEffectInZone(_actionManager.Character.GetZone());
            _actionManager.CorutinesHandler.StartCoroutine(HealSurvivors());
        }

        private IEnumerator HealSurvivors()
        {
            // The heal is paid for with a Search action point.
            _actionManager.DiscardAction(ActionType.Search);
            _actionManager.DisplayActionDiscard(_selectedZone.transform, ActionType.Search);

            yield return new WaitForSeconds(1.0f);

            int healthValue = 0;
            // Without the medic skill, healthValue stays 0, but every survivor in the zone still
            // gets GotHealth(0).
            if (_actionManager.Character.Skills.HasSkill(ConstantsSkills.Skill.medic))
            {
                BoardSkill medicSkill = _actionManager.Character.Skills.GetSkillByType(ConstantsSkills.Skill.medic);

                // A missing hp property falls back to 0.
                healthValue = medicSkill.Properties.GetIntSafely(MEDIC_HEALTH_PROPERTY) ?? 0;
                // The skill is marked used before any survivor is healed.
                _actionManager.Character.Skills.UseSkill(ConstantsSkills.Skill.medic);
            }

            List<BoardCharacter> zoneChars = _selectedZone.GetZoneCharacters();
            for (int i = 0; i < zoneChars.Count; i++)
            {
                zoneChars[i].GotHealth(healthValue);
            }

            yield return new WaitForSeconds(1.0f);

            _actionManager.ActionFinished(0);
        }
    }
}
