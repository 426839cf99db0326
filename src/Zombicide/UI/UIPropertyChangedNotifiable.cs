/*
 * Refreshes a UI element when a watched object raises PropertyChanged. Setting TargetSender moves
 * the subscription from the old object to the new one. A change marks the element dirty and calls
 * RefreshOnlyWhenEnabledAndStarted, and IsRefreshableOnEnable reports that flag until Refresh
 * clears it. Dispose drops the subscription.
 */
using System.ComponentModel;

namespace Selrolor.Zombicide.UI
{
    public abstract class UIPropertyChangedNotifiable : UIRefreshable
    {
        private INotifyPropertyChanged targetSender;

        private bool isDirty;

        protected object TargetSender
        {
            get { return this.targetSender; }
            set
            {
                // A value that does not implement INotifyPropertyChanged becomes null here, which
                // removes the subscription.
                var sender = value as INotifyPropertyChanged;
                if (object.ReferenceEquals(sender, this.targetSender))
                {
                    return;
                }

                if (this.targetSender != null)
                {
                    this.targetSender.PropertyChanged -= this.OnTargetSenderPropertyChanged;
                }

                this.targetSender = sender;

                if (this.targetSender != null)
                {
                    this.targetSender.PropertyChanged += this.OnTargetSenderPropertyChanged;
                }
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            this.isDirty = false;
        }

        public override void Dispose()
        {
            base.Dispose();
            this.TargetSender = null;
        }

        protected override bool IsRefreshableOnEnable()
        {
            return this.isDirty;
        }

        private void OnTargetSenderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A destroyed component compares equal to null through Unity's operator, so it
            // unsubscribes instead of refreshing.
            if (this == null)
            {
                this.TargetSender = null;
                return;
            }

            this.isDirty = true;
            this.RefreshOnlyWhenEnabledAndStarted();
        }
    }
}
