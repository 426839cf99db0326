/*
 * Gives global access to one T: Instance searches the scene for one when none is stored, and Awake
 * claims the slot only if it is empty.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Tools
{
	public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
					instance = FindObjectOfType<T>();

				return instance;
			}
		}

		protected virtual void Awake()
		{
			if (instance == null)
				instance = (T)this;
		}
	}
}
