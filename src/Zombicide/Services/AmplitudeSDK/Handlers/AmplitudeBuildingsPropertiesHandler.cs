/*
 * Keeps the city hall's level in step with an Amplitude user property. Initialize finds the city
 * hall in the backend building data, subscribes to its level's change notifications and sends a
 * starting value. Each later change sends the level's current Number. Dispose unsubscribes and
 * zeroes the stored value.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Handlers
{
  public class AmplitudeBuildingsPropertiesHandler : AmplitudePropertyHandler
  {
    private readonly Dictionary<string, object> properties = new Dictionary<string, object>()
    {
      {"stat_progress_hq_level", 0}
    };

    private IBackendBuildingLevelUpdatable cityHallLevel;

    
    private void OnCityHallLevelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      properties["stat_progress_hq_level"] = cityHallLevel.Number;
      AmplitudeManager.SetUserProperties(properties);
    }

    public override void Dispose()
    {
      base.Dispose();
      
      // If Initialize never found an updatable city hall level, there is nothing to unsubscribe.
      if(cityHallLevel == null)
        return;
      
      cityHallLevel.PropertyChanged -= OnCityHallLevelPropertyChanged;
      properties["stat_progress_hq_level"] = 0;
      cityHallLevel = null;

    }

    public override void Initialize()
    {
      base.Initialize();
      
      // Returning here stops a repeated Initialize from subscribing the handler twice.
      if (cityHallLevel != null)
      {
        return;
      }
      
      if(BackendManager.Instance.Data.Buildings.TryGetValue(ConstantsBuildings.GetBuildingId(ConstantsBuildings.Building.city_hall),
        out var building))
      {
        cityHallLevel = building.Level as IBackendBuildingLevelUpdatable;
      }

      // A missing building, or a level that is not IBackendBuildingLevelUpdatable, leaves the
      // handler idle and sends no property.
      if(cityHallLevel == null)
        return;
      
      cityHallLevel.PropertyChanged += OnCityHallLevelPropertyChanged;
      // A level whose update is not Done is reported as 0, not as its Number.
      properties["stat_progress_hq_level"] =
        cityHallLevel.GetUpdateState().Status == TradeStatus.Done ? cityHallLevel.Number : 0;
      
      AmplitudeManager.SetUserProperties(properties);
    }
  }
}
