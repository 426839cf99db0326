/*
 * Base classes for actions inside a list, which hold the item and list they belong to. The generic
 * version also stores data, and Dispose clears it by installing the default value.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Lists
	{
	public abstract class UIListAction : UIAction, IUIListAction
		{
		public MonoBehaviour Item { get; set; }
		public MonoBehaviour List { get; set; }
		}

	public abstract class UIListAction<T> : UIListAction, IDisposable, IUIContainer<T>
		{
		protected T data;

		[UsedImplicitly]
		[NotNull]
		public T Data
			{
			get { return data; }
			set { Install(value); }
			}

		public virtual void Dispose()
			{
			Install(default(T));
			}

		public virtual void Install([NotNull] T value)
			{
			data = value;
			}
		}
	}
