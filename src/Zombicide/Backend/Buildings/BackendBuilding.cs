/*
 * Models a building in the catalog by combining fixed static info with an updatable level. Buying,
 * trade states, prices and refilling all go to the level's CurrentUpdate. When there is no level
 * or current update, callers get a fallback instead: a rejected promise, an unavailable state, a
 * null price, or a default refill configuration or status. A finished buy and any change raised by
 * the level both raise this building's PropertyChanged with an empty name. The catalog that
 * created the building relays these events further.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Inventories.Refilling;
using Selrolor.Zombicide.Backend.Types;
using RSG;
using Selrolor.Zombicide.Backend.Catalogs;


namespace Selrolor.Zombicide.Backend.Buildings
{
    public class BackendBuilding : BackendCatalogItem<IBackendBuildingsCatalog>,
        IBackendBuilding, IBuyable, IBackendRefillable, INotifyPropertyChanged
    {
        #region IBackendBuilding

            public readonly Selrolor.Zombicide.Backend.Types.IBackendBuildingLevelUpdatable level;
            public IBackendBuildingLevel Level
            {
                get
                {
                    return level;
                }
            }

            public readonly IBackendBuildingStaticInfo staticInfo;
            public IBackendBuildingStaticInfo StaticInfo
            {
                get
                {
                    return staticInfo;
                }
            }

            #region IBuyable
        
                public IPromise<Inventories.IBackendInventoryChanges> Buy(TradeMode mode = TradeMode.Regular)
                {
                    // With no level the promise is rejected with the unlock-not-defined message.
                    // Otherwise the current update performs the purchase, and listeners are
                    // notified once it resolves.
                    return Level == null
                        ? Promise<Inventories.IBackendInventoryChanges>.Rejected(new Exception(BackendTradeAssertsMessages.GetUnlockNotDefinedMsg(this)))
                        : level.CurrentUpdate.Buy(mode)
                            .Then((Inventories.IBackendInventoryChanges r) =>
                                {
                                    NotifyPropertyChanged();
                                });
                }

                public TradeState GetBuyState()
                {
                    // An owned building reports Done with the current update's id and skips the
                    // update's own state. With no level or update the state is unavailable.
                    return level != null && level.CurrentUpdate != null
                        ? IsInInventory
                            ? new TradeState(TradeStatus.Done, level.CurrentUpdate.Id)
                            : level.CurrentUpdate.GetBuyState()
                        : TradeState.unavailable;
                }

                public TradePossibilityState GetBuyPossibilityState(TradeMode mode = TradeMode.Regular)
                {
                    return Level != null && level.CurrentUpdate != null
                        ? level.CurrentUpdate.GetBuyPossibilityState(mode)
                        : TradePossibilityState.unavailable;
                }

                public IPrice GetBuyPrice(TradeMode mode = TradeMode.Regular)
                {
                    return Level != null && level.CurrentUpdate != null
                        ? level.CurrentUpdate.GetBuyPrice(mode)
                        : null;
                }

            #endregion

            #region IBackendRefillable
        
                /// <summary>
                /// The fallback is a default-constructed configuration, so a building without a
                /// level never hands out null.
                /// </summary>
                public Inventories.Refilling.BackendRefillConfiguration RefillConfiguration
                {
                    get
                    {
                        return Level != null && level.CurrentUpdate != null
                            ? level.CurrentUpdate.RefillConfiguration
                            : new BackendRefillConfiguration();
                    }
                }
                
                public BackendRefillStatus GetRefillStatus()
                {
                    return Level != null && level.CurrentUpdate != null
                        ? level.CurrentUpdate.GetRefillStatus()
                        : new BackendRefillStatus();
                }
                
                /// <summary>
                /// A missing level or update gives the same rejection message as Buy.
                /// </summary>
                public IPromise<Inventories.IBackendInventoryChanges> Refill(BackendInventoryOperationMode operationMode = BackendInventoryOperationMode.Pessimistic)
                {
                    return Level != null && level.CurrentUpdate != null
                        ? level.CurrentUpdate.Refill(operationMode)
                        : Promise<Inventories.IBackendInventoryChanges>.Rejected(new Exception(BackendTradeAssertsMessages.GetUnlockNotDefinedMsg(this)));
                }

            #endregion

                /// <summary>
                /// Id, Name and Properties come from staticInfo, which the constructor assigns
                /// last.
                /// </summary>
                public string Id
                {
                    get
                    {
                        return StaticInfo.Id;
                    }
                }

                public string Name
                {
                    get
                    {
                        return StaticInfo.Name;
                    }
                }
                
                public IDictionary<string, object> Properties
                {
                    get
                    {
                        return StaticInfo.Properties;
                    }
                }

                public IBackendInventory Inventory { get; private set; }
                /// <summary>
                /// Ownership means at least one free, blocked or upgraded user item with the
                /// current update's id. While that update's buy state is Pending or Delivered this
                /// is false, so GetBuyState reports the update's own state instead of Done.
                /// </summary>
                public bool IsInInventory
                {
                    get
                    {
                        return Inventory != null &&
                            level != null &&
                            level.CurrentUpdate != null &&
                            level.CurrentUpdate.GetBuyState().Status != TradeStatus.Pending &&
                            level.CurrentUpdate.GetBuyState().Status != TradeStatus.Delivered 
                            ? Inventory.GetCatalogItemCount(level.CurrentUpdate.Id,
                                BackendInventoryItemCountType.Free
                                    | BackendInventoryItemCountType.Blocked
                                    | BackendInventoryItemCountType.Upgraded,
                                BackendInventoryItemCountState.User) > 0
                            : false;
                    }
                }

        #endregion

        #region INotifyPropertyChanged implementation

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// An empty property name is the INotifyPropertyChanged convention for "any property
            /// may have changed".
            /// </summary>
            private void NotifyPropertyChanged(String propertyName = "")
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// Relays every change from the level as a change of the whole building.
            /// </summary>
            private void OnTradingPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                NotifyPropertyChanged();
            }
        #endregion

        public BackendBuilding(System.Collections.Generic.IDictionary<string, object> source, IBackendBuildingsCatalog parent, BackendData backendData)
            : base(source, parent)
        {
            // The level reads the same source and data. Subscribing here sends its changes through
            // this building to the catalog's handler.
            Inventory = backendData.Inventory;
            level = new Levels.BackendBuildingLevelUpdatable(source, backendData);
            level.PropertyChanged += OnTradingPropertyChanged;
            staticInfo = new BackendBuildingStaticInfo(source);
        }
    }
}
