/*
 * A search token that stays hidden until the game starts. It then registers itself with the zone
 * it sits on, unless its SearchId is already recorded as checked in progress. Init must run first:
 * it hides the object and subscribes Activate to the controller's game-start event, and OnDestroy
 * removes that subscription. Search clears the zone's search slot, plays a sound and hides the
 * token. After 1.5 seconds it marks the token searched and raises OnObjectiveCollected.
 * EffectsDone raises OnObjectiveEffectDone separately.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using Selrolor.Zombicide.Ingame.BoardTokens;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Map
{
    public class BoardSearchToken : BoardToken
    {
        private const string SOUND_SEARCH_ID = "objective_collect";

        private BoardZone _myZone;

        private bool _searched;

        public event Action<BoardSearchToken> OnObjectiveCollected;

        public event Action<BoardSearchToken> OnObjectiveEffectDone;

        public string SearchId { get; set; }

        private void OnDestroy()
        {
            BoardGameController.Instance.OnGameStart -= Activate;
        }

        private void Activate()
        {
            if (!BoardGameController.Instance.ProgressManager.SearchesCheckedIngame.Contains(SearchId))
            {
                gameObject.SetActive(true);
                _myZone = GetZone();
                // If no zone is returned, the token stays visible but is never registered, so no
                // zone offers it as a search.
                if (null == _myZone)
                {
                    return;
                }

                _myZone.AddSearch(this);
            }
        }

        public void Init()
        {
            gameObject.SetActive(false);
            BoardGameController.Instance.OnGameStart += Activate;
        }

        public void Search()
        {
            if (_myZone != null)
            {
                _myZone.RemoveSearch();
            }

            MasterAudio.PlaySoundAndForget(SOUND_SEARCH_ID);
            gameObject.SetActive(false);
            // The coroutine runs on the controller because this object was just deactivated, and
            // Unity cannot start a coroutine on an inactive object.
            BoardGameController.Instance.StartCoroutine(DelayCollecting());
        }

        public bool IsSearched()
        {
            return _searched;
        }

        public void EffectsDone()
        {
            if (null != OnObjectiveEffectDone)
            {
                OnObjectiveEffectDone(this);
            }
        }

        private IEnumerator DelayCollecting()
        {
            yield return new WaitForSeconds(1.5f);
            _searched = true;
            if (null != OnObjectiveCollected)
            {
                OnObjectiveCollected(this);
            }
        }
    }
}
