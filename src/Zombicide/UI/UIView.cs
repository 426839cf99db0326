/*
 * Base reactive view that refreshes whenever data is installed or a tracked property changes, but
 * only after it has started and while it is enabled and active. Otherwise it sets IsDirty and
 * catches up in OnEnable. The first Refresh or Start marks the view started, and Start then
 * performs the initial refresh through the same gate.
 */
using System.ComponentModel;

namespace Selrolor.Zombicide.UI
{
    public abstract class UIView<T> : UIReactiveContainer<T>, IUIRefreshable
    {
        protected bool IsDirty { get; set; }
        protected bool IsStarted { get; set; }

        public virtual void Refresh()
        {
            if (!this.IsStarted)
            {
                this.IsStarted = true;

                // IsStarted is set before calling Start, so Start's own guard skips its refresh
                // and the first call does not recurse.
                this.Start();
            }

            this.IsDirty = false;
        }


        protected virtual bool IsRefreshableInInactiveState()
        {
            return false;
        }

        protected virtual bool IsRefreshableOnEnable()
        {
            return false;
        }

        protected virtual void RefreshOnlyWhenEnabledAndStarted()
        {
            if (this.IsStarted && ((this.enabled && this.gameObject.activeInHierarchy) || this.IsRefreshableInInactiveState()))
            {
                this.Refresh();
                this.IsDirty = false;
            }
            else
            {
                this.IsDirty = true;
            }
        }


        protected override void OnInstall(T value)
        {
            base.OnInstall(value);
            this.RefreshOnlyWhenEnabledAndStarted();
        }

        protected override void OnTrackablePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.RefreshOnlyWhenEnabledAndStarted();
        }

        protected virtual void OnEnable()
        {
            // Catches up on changes skipped while inactive, or always refreshes here if the
            // subclass opts in.
            if (this.IsDirty || this.IsRefreshableOnEnable())
            {
                this.RefreshOnlyWhenEnabledAndStarted();
            }
        }

        protected virtual void Start()
        {
            if (!this.IsStarted)
            {
                this.IsStarted = true;

                this.RefreshOnlyWhenEnabledAndStarted();
            }
        }
    }
}
