/*
 * Drives a survivor's selection marker: a coloured circle that spins and pulses while selected,
 * two arrows, a wave effect with a sound, and whether the linked UI survivor button is
 * interactive. Awake hides the wave, enters the selected state and then sets the colour. Because
 * SetActive runs last, the circle ends in the selected colour. All tweens share an id made of a
 * label plus the instance id, so one Kill stops every tween of this marker.
 */
using Selrolor.Zombicide.Ingame.UI;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Survivor
{
	public class SelectionMarker : MonoBehaviour
	{
		#region Sound

		const string SOUND_SELECT_ID = "character_select";

		#endregion
		
		[SerializeField]
		InGameUISurvivor survivorButton;

		[SerializeField]
		SpriteRenderer circle;
		
		[SerializeField]
		GameObject jumpingArrow;
		
		[SerializeField]
		GameObject selectedArrow;

		[SerializeField]
		Vector3 circleRestingScale = new Vector3(1,1,1);
		
		[SerializeField]
		Vector3 circleMinPulsingScale = new Vector3(0.8f,0.8f,1);
		
		[SerializeField]
		Vector3 circleMaxPulsingScale = new Vector3(1.2f,1.2f,1);
		
		[SerializeField]
		float pulsingTime = 1f;
		
		[SerializeField]
		float rotationTime = 2f;
		
		[SerializeField]
		GameObject waveEffectObject;
		
		const string DOTWEEN_PULSE_LABEL = "pulse_circle";
		
		bool isPulsating = false;

		void Awake()
		{
			waveEffectObject.SetActive(false);
			
			// This starts the pulse and disables the button. SetWithActions(true) on the next line
			// makes the button interactive again.
			SetSelected(true,false);
			SetWithActions(true);
			SetActive();			
		}
		
		
		public void ShowWaveEffect()
		{
			// Turning the object off and then on re-enables it, so the effect can start again even
			// while it is still active.
			waveEffectObject.SetActive(false);
			waveEffectObject.SetActive(true);
			
			MasterAudio.PlaySoundAndForget(SOUND_SELECT_ID);
		}

		public void SetSelected(bool selected, bool showArrow)
		{
			survivorButton.SetInteractive(!selected);
			
			// isPulsating prevents tweens from stacking when the same state is set twice.
			if (selected && !isPulsating)
			{
				StartPulsating();
			} else if (!selected && isPulsating)
			{
				StopPulsating();
			}
			
			selectedArrow.SetActive(selected && showArrow);
		}

		public void SetActive()
		{
			circle.color = UICharacterSelectionConstants.CHARACTER_SELECTED_COLOR;
		}

		public void SetWithActions(bool hasActions)
		{
			// This overrides both the colour and the button's interactivity, whatever the
			// selection state.
			circle.color = hasActions ? UICharacterSelectionConstants.CHARACTER_ACTIVE_COLOR : UICharacterSelectionConstants.CHARACTER_NOT_ACTIVE_COLOR;
			survivorButton.SetInteractive(hasActions);

		}
		
		public void SetToSelect(bool showArrow)
		{
			jumpingArrow.SetActive(showArrow);
		}
		
		private void StartPulsating()
		{
			isPulsating = true;
			// This kills leftover tweens with this id, including the scale-back started by
			// StopPulsating.
			DOTween.Kill(DOTWEEN_PULSE_LABEL + GetInstanceID()); 
			// The marker turns 360 degrees backwards every rotationTime, at constant speed and
			// without end.
			transform.DOLocalRotate(Vector3.back *360,rotationTime,RotateMode.LocalAxisAdd).SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear).SetId(DOTWEEN_PULSE_LABEL + GetInstanceID());

			// The marker grows to the maximum in half of pulsingTime, then swings between maximum
			// and minimum every pulsingTime. The inner tween shares the id, so Kill stops it too.
			transform.DOScale(circleMaxPulsingScale, pulsingTime / 2).OnComplete(() =>
			{
				transform.DOScale(circleMinPulsingScale, pulsingTime).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine).SetId(DOTWEEN_PULSE_LABEL + GetInstanceID());
			}).SetId(DOTWEEN_PULSE_LABEL + GetInstanceID());
		}

		private void StopPulsating()
		{
			DOTween.Kill(DOTWEEN_PULSE_LABEL + GetInstanceID());
			isPulsating = false;
			// The return to resting scale uses the same id, so a following StartPulsating cancels
			// it.
			transform.DOScale(circleRestingScale, pulsingTime / 2).SetId(DOTWEEN_PULSE_LABEL + GetInstanceID());
			//moves rotation to 0
			transform.localRotation = Quaternion.identity;
		}
	}
}
