/*
 * Lists a character's action points using twelve UIActionPoint copies made in Awake. Refresh hides
 * all of them, then refreshes, and so reactivates, one per point in order. Unity runs Awake before
 * OnEnable, so the pool exists when OnEnable triggers a Refresh each time the view is shown.
 */
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
	public class UICharacterIngameActionsList : UIView<IBoardCharacter>
	{		
		[SerializeField]
        private UIActionPoint _uiActionPointPrefab; 

        private UIActionPoint[] _actionPoints;
		
		protected override void OnEnable()
		{
			base.OnEnable();
            
		    Refresh();
		}

		public override void Refresh()
		{
            if(Data == null)
            {
                return;
            }

            // Hiding everything first keeps stale entries from a character with more points from
            // staying visible.
            for (int i = 0; i < _actionPoints.Length; i++)
            {
                _actionPoints[i].gameObject.SetActive(false);
            }

		    IActionPoint[] charatersActionPoints = Data.ActionPointsInfo.CharacterActionPoints;

            for(int i=0;i<charatersActionPoints.Length;i++)
            {
                _actionPoints[i].Refresh(charatersActionPoints[i]);
            }
		}

	    protected override void Awake()
	    {
	        base.Awake();

	        // Fixed pool of twelve, so a character may have at most twelve action points.
	        _actionPoints = new UIActionPoint[12];
	        for (int i = 0; i < _actionPoints.Length; i++)
	        {
                UIActionPoint ap = Instantiate(_uiActionPointPrefab);
	            // Position and scale are copied from the prefab after parenting, so each copy
	            // matches the prefab's local placement under this object.
	            ap.transform.SetParent(transform, true);
	            ap.transform.localPosition = _uiActionPointPrefab.transform.localPosition;
	            ap.transform.localScale = _uiActionPointPrefab.transform.localScale;
	            ap.gameObject.SetActive(false);
	            _actionPoints[i] = ap;
            }
	    }
	}
}
