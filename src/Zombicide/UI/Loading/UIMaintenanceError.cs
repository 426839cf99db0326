/*
 * Shows the remaining maintenance time in whole hours, taken from the restarter's last exception
 * when that exception is a maintenance exception.
 */
using System;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Loading;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.UI.Loading
{
    public class UIMaintenanceError : UITextView<ProjectRestarter>
    {
        [Inject]
        public override void Install([Inject(Optional = true)] ProjectRestarter value)
        {
            base.Install(value);
        }

        public override void Refresh()
        {
            if (UIText != null)
            {
                var maintenanceException = Data != null && Data.LastExecption != null ? Data.LastExecption as MaintenanceOngoingException : null;
                // Rounds up and never shows less than 1: 2.1 hours left shows 3, and an end time
                // already past shows 1. With no maintenance exception it shows 0.
                var hours = maintenanceException != null ? BackendHelpers.ConvertToIntSafely(Math.Ceiling(Math.Max((maintenanceException.MaintenanceEndTime - DateTime.UtcNow).TotalHours, 1d))) : 0;
                UIText.Format(hours);
            }
        }
    }
}
