/*
 * Models a barricade between two zones that blocks them until hits wear down its life points.
 * AddNeighbors links both zones with this connector, sets up the lock icon and shows the current
 * health. GotHit subtracts damage, shakes the sprite and shows feedback, then calls
 * DestroyBarricade once life reaches zero or below. DestroyBarricade opens the connection from
 * both sides, hides every visual and marks the barricade dead. SetAfterLoad restores saved life
 * and destroys the barricade again if the save says it was gone.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using Selrolor.Zombicide.Ingame.OnBoard;
using Selrolor.Zombicide.Ingame.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.Ingame.Map
{
	public class BoardBarricadeToken : BoardConnectionToken
	{
	    private const string SOUND_HIT_ID = "barricade_hit";
	    private const string SOUND_OPEN_ID = "barricade_open";
        
		[SerializeField] private SpriteRenderer spriteRenderer;
		[SerializeField] private LockedConnectorIcon lockedIcon;
		[SerializeField] private BarricadeHealthDisplay healthDisplay;
		[SerializeField] private OnBoardAttackDamageEffect minusHealth;

		/// <summary>
		/// Starts at 10 unless the LifePoints setter or SetAfterLoad overwrites it. The setter does
		/// not refresh the health display; AddNeighbors does that later.
		/// </summary>
		private int lifePoints = 10;
		private bool isAlife = true;

		public int LifePoints
		{
			set
			{
				lifePoints = value;
			}
		}

		public override Type GetConnectorType()
		{
			return Type.BARRICADE;
		}

		public override void AddNeighbors()
		{
			zone1.AddNeighbor(zone2, this, DefineDirection(zoneA.position, zoneB.position), zoneA.position, zoneB.position, false, true);
			zone2.AddNeighbor(zone1, this, DefineDirection(zoneB.position, zoneA.position), zoneB.position, zoneA.position, false, true);
			
			lockedIcon.SetUp(zone1, zone2);
			// Shows whatever lifePoints holds at setup, so a value assigned through LifePoints
			// beforehand is the one displayed.
			healthDisplay.UpdateHealth(lifePoints);
		}

		public void SetAfterLoad(bool alife, int lifePoints)
		{
			this.lifePoints = lifePoints;
			
			healthDisplay.UpdateHealth(lifePoints);
			
			if (!alife)
			{
				DestroyBarricade();
			}
		}
		
		public int GetLifePoints()
		{
			return lifePoints;
		}

		public bool IsAlife()
		{
			return isAlife;
		}

		public void GotHit(int hitPoints)
		{
			spriteRenderer.transform.DOShakePosition(0.5f, new Vector3(0, 0.5f, 0), 8, 45f);
			
			lifePoints -= hitPoints;
			
			// Sound and the floating damage number appear only while the result is zero or above.
			// For example, 3 life hit by 5 gives -2, so no feedback is shown, but the barricade
			// still breaks below.
			if (lifePoints >= 0)
			{
                MasterAudio.PlaySoundAndForget(SOUND_HIT_ID);

                OnBoardAttackDamageEffect damageEffect = Instantiate(minusHealth, healthDisplay.transform.position, Quaternion.identity);
				damageEffect.transform.position = new Vector3(healthDisplay.transform.position.x + Random.Range(0, 0.5f),
					healthDisplay.transform.position.y, healthDisplay.transform.position.z);
				damageEffect.Text.text = $"{hitPoints}";
				
				Destroy(damageEffect, 2);
			}
				
			healthDisplay.UpdateHealth(lifePoints);

			// At exactly 0 both the hit feedback above and the destruction run.
			if (lifePoints <= 0)
			{
				DestroyBarricade();
			}
		}

		public void DestroyBarricade()
		{
		    MasterAudio.PlaySoundAndForget(SOUND_OPEN_ID);

            zone1.OpenBarricadeConnection(zone2, this);
			zone2.OpenBarricadeConnection(zone1, this);
			
			lockedIcon.Hide();
			healthDisplay.Hide();
			
			spriteRenderer.gameObject.SetActive(false);
			// Once this is false, ShowHideIcon stops toggling the lock icon.
			isAlife = false;
		}
		
		public void ShowHideIcon(bool show)
		{
			if (!isAlife)
			{
				return;
			}
			
			lockedIcon.gameObject.SetActive(show);
		}
	}
}
