/*
 * Makes sure nested prefabs under this context's object are force-instantiated before the
 * injectable MonoBehaviours are gathered, so the base collection also finds components that those
 * nested prefabs create.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// ZenjectProjectContext с 100% гарантированным инстанцированием всех вложенных префабов
    /// перед вызовом GetInjectableMonoBehaviours()
    /// </summary>
    public class ProjectContextWithNestedPrefabForceInstantiation :  ProjectContext
    {
        #region Methods
        protected override void GetInjectableMonoBehaviours(List<MonoBehaviour> monoBehaviours)
        {
            if (!isForced)
            {
                // The flag is set before the call, so the forced instantiation runs at most once
                // per context instance.
                isForced = true;
                Selrolor.Zombicide.Tools.NestedPrefabForceInstantiation.ForceInstantiate(gameObject);
            }

            base.GetInjectableMonoBehaviours(monoBehaviours);
        }
        #endregion

        #region Engine methods

        private bool isForced = false;

        #endregion
    }
}
