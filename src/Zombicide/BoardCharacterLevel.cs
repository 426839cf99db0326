/*
 * Wraps a backend character level for use on the board, copying its id and number and replacing
 * its stats with a board-side BoardCharacterLevelStats whose health can change during a mission.
 * Code that changes health, such as BoardCharacterHealth, calls NotifyPropertyChanged so views
 * bound to the level refresh.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.AssetBundles;
using Selrolor.Zombicide.UI.Constants;
using System.ComponentModel;
using System.Collections.Generic;
using UnityEngine;


namespace Selrolor.Zombicide
{
    public class BoardCharacterLevel : ICharacterLevel, INotifyPropertyChanged
    {
        public string Id { get; private set; }
        public IDictionary<string, object> Properties { get; private set; }
        public int Number { get; private set; }
        public ICharacterLevelStats Stats { get; private set; }



        public event PropertyChangedEventHandler PropertyChanged;
        
        
        
        public BoardCharacterLevel(ICharacterLevel backendLevel)
        {
            Id = backendLevel.Id;
            Number = backendLevel.Number;
            // The stats are wrapped rather than shared, so damage and healing change the board
            // copy's health and leave the backend object's values as they were.
            Stats = new BoardCharacterLevelStats(backendLevel.Stats);
        }

        /// <summary>
        /// An empty propertyName, which is what the health code passes, means by
        /// INotifyPropertyChanged convention that any property may have changed.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
