/*
 * Lets tutorial code find UI objects by a slash-separated path built from the Ids of nested
 * targets. While enabled, each target stays in a static list, and on enabling it announces its
 * path through TutorialTargetEnabled. Lookups read that list, or scan all loaded objects when
 * inactive ones are wanted. The generic subclass takes its Id from installed data; when the Id
 * changes, it re-registers and clears the cached paths of its subtree.
 */
using System;
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    public abstract class UITutorialTarget : MonoBehaviour
    {
        public const char PATH_SEPARATOR = '/';

        private static readonly List<UITutorialTarget> enabledTargets = new List<UITutorialTarget>();

        public static event Action<string> TutorialTargetEnabled;

        /// <summary>
        /// Cached path; null means not yet computed. It is cleared in OnEnable and by ResetPaths.
        /// </summary>
        private string path;

        public abstract string Id { get; }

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

        /// <summary>
        /// Returns the first match, in enabled-list order or FindObjectsOfTypeAll order; a null or
        /// empty path gives null.
        /// </summary>
        public static Transform FindTargetUI(string path, bool includingInactive)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            foreach (UITutorialTarget target in UITutorialTarget.GetTargets(includingInactive))
            {
                // This is an ordinal, case-sensitive match on the whole path.
                if (string.Equals(target.Path, path))
                {
                    return target.transform;
                }
            }

            return null;
        }

        /// <summary>
        /// Like FindTargetUI, but keeps every match, since several targets can share a path, such
        /// as rows built from the same Id.
        /// </summary>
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
            // FindObjectsOfTypeAll also returns prefab assets and objects outside scenes; the
            // valid-scene check keeps only objects that live in a loaded scene.
            foreach (UITutorialTarget target in UnityEngine.Resources.FindObjectsOfTypeAll<UITutorialTarget>())
            {
                if (target != null && target.gameObject.scene.IsValid())
                {
                    targets.Add(target);
                }
            }

            return targets;
        }

        protected void ResetPaths()
        {
            foreach (UITutorialTarget target in this.GetComponentsInChildren<UITutorialTarget>(true))
            {
                target.path = null;
            }
        }

        protected void NotifyTargetEnabled(string id)
        {
            // The check prevents duplicate entries when enabling is reported twice. An empty id
            // still registers the target but announces nothing.
            if (!UITutorialTarget.enabledTargets.Contains(this))
            {
                UITutorialTarget.enabledTargets.Add(this);
            }

            if (UITutorialTarget.TutorialTargetEnabled != null && !string.IsNullOrEmpty(id))
            {
                UITutorialTarget.TutorialTargetEnabled(this.GetPath(id));
            }
        }

        protected void NotifyTargetDisabled(string id)
        {
            UITutorialTarget.enabledTargets.Remove(this);
        }

        private string GetPath(string id)
        {
            Transform parent = this.transform.parent;
            // Starting at the parent keeps this object's own target out of the search, and true
            // includes inactive ancestors.
            UITutorialTarget parentTarget = parent != null ? parent.GetComponentInParent<UITutorialTarget>(true) : null;

            // Joins the nearest ancestor target's Path with this id. For example, ancestor path
            // "menu" and id "play" give "menu/play". Without an ancestor the id alone is used,
            // with null becoming empty.
            return parentTarget != null ? parentTarget.Path + UITutorialTarget.PATH_SEPARATOR + id : id ?? string.Empty;
        }

        protected virtual void OnEnable()
        {
            // Cleared so that a target moved under a new parent while disabled rebuilds its path.
            this.path = null;
            this.NotifyTargetEnabled(this.Id);
        }

        protected virtual void OnDisable()
        {
            this.NotifyTargetDisabled(this.Id);
        }
    }

    /// <summary>
    /// Target whose Id comes from the data installed in it.
    /// </summary>
    public abstract class UITutorialTarget<T> : UITutorialTarget, IUIContainer<T>
    {
        private string id = string.Empty;

        public override string Id
        {
            get { return this.id; }
        }

        public virtual void Install(T value)
        {
            // A null id counts as empty, so installing null twice changes nothing.
            string newId = this.GetId(value) ?? string.Empty;
            if (string.Equals(newId, this.id))
            {
                return;
            }

            // Only an enabled target is in the list. It is removed and re-added so that listeners
            // hear the new path.
            bool isEnabled = this.isActiveAndEnabled;
            if (isEnabled)
            {
                this.NotifyTargetDisabled(this.id);
            }

            this.id = newId;
            // The paths of descendants embed this Id, so every cached path from this object down,
            // inactive ones included, is dropped.
            this.ResetPaths();

            if (isEnabled)
            {
                this.NotifyTargetEnabled(this.id);
            }
        }

        /// <summary>
        /// A value implementing IId gives its Id, any other value gives its ToString, and null
        /// gives an empty string.
        /// </summary>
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
