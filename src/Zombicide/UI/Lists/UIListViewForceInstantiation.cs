/*
 * Calls Prepare during Awake on every UIListView under this object, including inactive ones, so
 * their pools start filling without waiting for each list's own Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


using Selrolor.Zombicide.UI.DataSets;
using UnityEngine.Serialization;

namespace Selrolor.Zombicide.UI.Lists
{
	[ScriptExecutionOrder(-9995)]
	public class UIListViewForceInstantiation : MonoBehaviour
	{
		private void Awake()
		{
			var uiListViewPool = new List<UIListView>();
			// The body runs once: afterwards i equals the list's count, so the condition fails.
			for (int i = -1; i < uiListViewPool.Count; i = uiListViewPool.Count)
			{
				this.GetComponentsInChildren(true, uiListViewPool);

				for (int j = 0; j < uiListViewPool.Count; j++)
				{
					uiListViewPool[j].Prepare();
				}
			}
		}
	}
}
