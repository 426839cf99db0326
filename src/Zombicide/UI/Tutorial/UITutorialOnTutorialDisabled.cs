/*
 * Runs the inherited Execute once the tutorial-disabled parameter is set. If it is already set,
 * this happens right away in Start; otherwise it happens on the first parameters change that finds
 * it set.
 */
using System.ComponentModel;
using UnityEngine;
using UnityEngine.Events;

using Selrolor.Zombicide.Types;

namespace Selrolor.Zombicide.UI.Tutorial
{
    public class UITutorialOnTutorialDisabled : BasicEvent
    {
        /// <summary>
        /// Marks an active subscription so the handler is removed at most once.
        /// </summary>
        private bool isTracked = false;
       
        private void Start()
        {
            if (Parameters.DisabledTutorial)
            {
                this.Execute();
            }
            else
            {
                this.isTracked = true;
                Parameters.PropertyChanged += OnParametersPropertyChanged;
            }
        }
        
        private void OnDestroy()
        {
            if (this.isTracked)
            {
                this.isTracked = false;
                Parameters.PropertyChanged -= this.OnParametersPropertyChanged;
            }
        }

        private void OnParametersPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Parameters.DisabledTutorial)
            {
                this.Execute();
                // Unsubscribes after the single execution and leaves isTracked false, so the later
                // real OnDestroy does nothing.
                this.OnDestroy();
            }
        }
    }
}
