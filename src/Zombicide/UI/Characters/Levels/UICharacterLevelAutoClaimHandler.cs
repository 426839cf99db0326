/*
 * Claims a character level's update trade once it has been delivered. Handle reads the update
 * state on install and on every property change. A Delivered status sets up the trade action as a
 * speed-up update, executes it and then fires onTradeAction. While the status stays Pending,
 * Update polls the trade state and runs Handle again once that status changes.
 */
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DB.Trading;
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI.Characters.Levels
{
	public class UICharacterLevelAutoClaimHandler : UIReactiveContainer<ICharacterLevel>
	{
		/// <summary>
		/// Last status read by Handle; Update polls only while this is Pending.
		/// </summary>
		private TradeStatus lastStatus;
		private float nextUpdateTime;
		
		[SerializeField]
		private UICharacterLevelTradePromisedAction tradeAction;

		[SerializeField]
		private UnityEvent onTradeAction;

		protected override void OnInstall(ICharacterLevel value)
		{
			base.OnInstall(value);
			Handle();
		}

		protected override void OnTrackablePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			Handle();
		}

		private void Handle()
		{
			var characterLevelUpdatable = Data as ICharacterLevelUpdatable;
			// A level that cannot be updated counts as unavailable, so nothing is claimed.
			var state = (characterLevelUpdatable != null) ? characterLevelUpdatable.GetUpdateState() : TradeState.unavailable;

			lastStatus = state.Status;

			if (lastStatus == TradeStatus.Delivered)
			{
				if (tradeAction == null)
				{
					// Falls back to a component on the same object when the serialized reference
					// is empty; an error is logged if there is neither.
					tradeAction = GetComponent<UICharacterLevelTradePromisedAction>();
				}

				if (tradeAction == null)
				{
					Debug.LogError(UIAssertsMessages.GetMissingReferenceMsg("tradeAction"));
				}

				if (tradeAction != null)
				{
					tradeAction.Install(characterLevelUpdatable);
					tradeAction.TradeOperation = TradeOperation.Update;
					tradeAction.TradeMode = TradeMode.Speedup;
					tradeAction.Execute();
					
					// Listeners run only after the action has actually been executed.
					onTradeAction.Invoke();
				}
			}
		}

		private void Update()
		{
			if (lastStatus != TradeStatus.Pending)
			{
				return;
			}

			if (Time.unscaledTime < nextUpdateTime)
			{
				return;
			}

			// Reads the level's Update trade state; a change from Pending hands control back to
			// Handle, which may claim.
			var status = Data.GetTradeState(TradeOperation.Update).Status;
			
			if (status != lastStatus)
			{
				Handle();
			}
		}
	}
}
