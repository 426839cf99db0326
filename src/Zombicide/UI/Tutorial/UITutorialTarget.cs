using System;
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    /// <summary> A user interface element that tutorial steps can point at, found by its path: the ids of the
    /// targets above it and its own id, joined with '/' (a target with no target above it is found by its id). </summary>
    public abstract class UITutorialTarget : MonoBehaviour
    {
        public const char PATH_SEPARATOR = '/';

        private static readonly List<UITutorialTarget> enabledTargets = new List<UITutorialTarget>();

        /// <summary> Fired with the path of a target that gets enabled. </summary>
        public static event Action<string> TutorialTargetEnabled;

        private string path;

        /// <summary> Id of the target among its siblings. </summary>
        public abstract string Id { get; }

        /// <summary> Full path of the target. </summary>
        public string Path
        {
            get
            {
                if (this.path == null)
                {
                    this.path = this.GetPath(this.Id);
                }

                return this.path;
            }
        }

        /// <summary> Finds the first target with the path. </summary>
        public static Transform FindTargetUI(string path, bool includingInactive)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            foreach (UITutorialTarget target in UITutorialTarget.GetTargets(includingInactive))
            {
                if (string.Equals(target.Path, path))
                {
                    return target.transform;
                }
            }

            return null;
        }

        /// <summary> Finds all the targets with the path. </summary>
        public static List<Transform> FindAllTargetUIs(string path, bool includingInactive)
        {
            var result = new List<Transform>();
            if (string.IsNullOrEmpty(path))
            {
                return result;
            }

            foreach (UITutorialTarget target in UITutorialTarget.GetTargets(includingInactive))
            {
                if (string.Equals(target.Path, path))
                {
                    result.Add(target.transform);
                }
            }

            return result;
        }

        private static IEnumerable<UITutorialTarget> GetTargets(bool includingInactive)
        {
            if (!includingInactive)
            {
                // a target destroyed without OnDisable (objects dropped by an engine reset, as between two starts in one process) is not found
                return UITutorialTarget.enabledTargets.FindAll(target => target != null);
            }

            var targets = new List<UITutorialTarget>();
            foreach (UITutorialTarget target in UnityEngine.Resources.FindObjectsOfTypeAll<UITutorialTarget>())
            {
                if (target != null && target.gameObject.scene.IsValid())
                {
                    targets.Add(target);
                }
            }

            return targets;
        }

        /// <summary> Forgets the cached paths of this target and of the targets below it (after an id change). </summary>
        protected void ResetPaths()
        {
            foreach (UITutorialTarget target in this.GetComponentsInChildren<UITutorialTarget>(true))
            {
                target.path = null;
            }
        }

        /// <summary> Notifies that the target is enabled under the id. </summary>
        protected void NotifyTargetEnabled(string id)
        {
            if (!UITutorialTarget.enabledTargets.Contains(this))
            {
                UITutorialTarget.enabledTargets.Add(this);
            }

            if (UITutorialTarget.TutorialTargetEnabled != null && !string.IsNullOrEmpty(id))
            {
                UITutorialTarget.TutorialTargetEnabled(this.GetPath(id));
            }
        }

        /// <summary> Notifies that the target under the id is disabled: it is no longer found among the enabled ones. </summary>
        protected void NotifyTargetDisabled(string id)
        {
            UITutorialTarget.enabledTargets.Remove(this);
        }

        private string GetPath(string id)
        {
            Transform parent = this.transform.parent;
            UITutorialTarget parentTarget = parent != null ? parent.GetComponentInParent<UITutorialTarget>(true) : null;

            return parentTarget != null ? parentTarget.Path + UITutorialTarget.PATH_SEPARATOR + id : id ?? string.Empty;
        }

        protected virtual void OnEnable()
        {
            this.path = null;
            this.NotifyTargetEnabled(this.Id);
        }

        protected virtual void OnDisable()
        {
            this.NotifyTargetDisabled(this.Id);
        }
    }

    /// <summary> A target whose id comes from the data installed in it (a character, a mission, a list item...). </summary>
    public abstract class UITutorialTarget<T> : UITutorialTarget, IUIContainer<T>
    {
        private string id = string.Empty;

        public override string Id
        {
            get { return this.id; }
        }

        public virtual void Install(T value)
        {
            string newId = this.GetId(value) ?? string.Empty;
            if (string.Equals(newId, this.id))
            {
                return;
            }

            bool isEnabled = this.isActiveAndEnabled;
            if (isEnabled)
            {
                this.NotifyTargetDisabled(this.id);
            }

            this.id = newId;
            this.ResetPaths();

            if (isEnabled)
            {
                this.NotifyTargetEnabled(this.id);
            }
        }

        /// <summary> Id of the target for the data: the data's id when it has one. </summary>
        protected virtual string GetId(T value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            var identified = value as IId;
            return identified != null ? identified.Id : value.ToString();
        }
    }
}
