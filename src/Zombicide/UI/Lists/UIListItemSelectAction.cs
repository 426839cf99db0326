/*
 * Forwards the selection to the data set controller that owns Data, reached through
 * Data.Parent.Source. If any link is null or the source is not a controller, nothing happens.
 */
using JetBrains.Annotations;
using Selrolor.Zombicide.UI.DataSets;

namespace Selrolor.Zombicide.UI.Lists
	{
	public sealed class UIListItemSelectAction : UIDataSetElementAction
		{
		protected override void Execution()
			{
			if (Data == null)
				{
				return;
				}
			if (Data.Parent == null)
				{
				return;
				}
			if (Data.Parent.Source == null)
				{
				return;
				}
			var list = Data.Parent.Source as IUIDataSetController;
			if (list == null)
				{
				return;
				}

			list.OnElementAction(this);
			}
		}
	}
