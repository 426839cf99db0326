/*
 * UIDataSet<T> holds an installed sequence and raises PropertyChanged whenever new data is
 * installed or a tracked property of it changes, so bound views can rebuild. Collection and list
 * installs reach the same Install as the enumerable one. Enumeration yields nothing when no data
 * is set. UIDataSetController<T> installs each element's item into that element view's children
 * when it is created, and disposes those children when it is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;

namespace Selrolor.Zombicide.UI.DataSets
{
	public class UIDataSet<T> : UIReactiveContainer<IEnumerable<T>>, INotifyPropertyChanged, IUIContainer<ICollection<T>>, IUIContainer<IList<T>>, IUIDataSet, IEnumerable
	{
		protected override void OnInstall(IEnumerable<T> value)
		{
			base.OnInstall(value);
			NotifyPropertyChanged();
		}

		protected override void OnTrackablePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			NotifyPropertyChanged();
		}

		public virtual IEnumerator GetEnumerator()
		{
			return (Data != null ? Data : System.Linq.Enumerable.Empty<T>()).GetEnumerator();
		}

		void IUIContainer<ICollection<T>>.Install(ICollection<T> value)
		{
			Install(value);
		}

		void IUIContainer<IList<T>>.Install(IList<T> value)
		{
			Install(value);
		}

		public event PropertyChangedEventHandler PropertyChanged;
		protected void NotifyPropertyChanged(string propertyName = "")
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	public class UIDataSetController<T> : UIDataSet<T>, IUIDataSetController
	{
        public virtual void OnElementAction(IUIDataSetElementAction action)
        {
        }

		public virtual void OnElementInstantiate(IUIDataSetElementView view)
		{
            // The item is cast to T, so every element view must carry an item of the set's element
            // type.
            UIContainer<T>.InstallInChildren(view.Instance, (T)view.Data);
		}

		public virtual void OnElementDestroy(IUIDataSetElementView view)
		{
			if (view.Instance != null)
			{
				UIDisposable.DisposeChildren(view.Instance);
			}
		}
	}
}
