using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Controls;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enriching;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Helpers;
using Alteza.Mobile.Cross.Helpers.Map;
using Alteza.Mobile.Cross.Providers.Map;
using Alteza.Mobile.Cross.Services.TrafficControl;
using Alteza.Mobile.Cross.Services.Vehicle;
using Alteza.Mobile.Cross.ViewModels.Interfaces;
using Alteza.Mobile.Model.Alarm;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Map;
using Alteza.Mobile.Model.Traffic;
using Alteza.Mobile.Model.Vehicle;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    /// Backs a map screen. It keeps the pins, the route polylines, the camera and the layer and
    /// traffic toggle state that the view binds to.
    /// </summary>
    public class MapViewModel : ViewModelBase, IMapControl
	{
		readonly ILocationService locationService;
		readonly IMapService mapService;
		readonly ITrafficControlService trafficControlService;
		CameraUpdate cameraUpdate;
		Color colorDefault;
		Color colorRelief;
		Color colorSatellite;
		Color colorTrafficGoogle;
		string imageTrafficGoogle;
		bool isMapLayerView;
		bool isTrafficGoogle;
		bool isVisibleLoadMap;
		bool isVisibleMyLocation;
		bool isVisibleViewShapes;
		MapType mapTypes;
		ObservableCollection<Pin> pines;
		Polyline polylineRoute;
		Polyline polylineRoutePart;
		CameraPosition cameraPosition;
		bool isEditablePin;
		public ActionMap Action { get; set; }
		public CameraUpdate CameraUpdate
		{
			get { return cameraUpdate; }
			set { SetPropertyValue(ref cameraUpdate, value); }
		}
		public Color ColorDefault
		{
			get { return colorDefault; }
			set { SetPropertyValue(ref colorDefault, value); }
		}
		public Color ColorRelief
		{
			get { return colorRelief; }
			set { SetPropertyValue(ref colorRelief, value); }
		}
		public Color ColorSatellite
		{
			get { return colorSatellite; }
			set { SetPropertyValue(ref colorSatellite, value); }
		}
		public Color ColorTrafficGoogle
		{
			get { return colorTrafficGoogle; }
			set { SetPropertyValue(ref colorTrafficGoogle, value); }
		}
		public string ImageTrafficGoogle
		{
			get { return imageTrafficGoogle; }
			set { SetPropertyValue(ref imageTrafficGoogle, value); }
		}
		public bool IsMapLayerView
		{
			get { return isMapLayerView; }
			set { SetPropertyValue(ref isMapLayerView, value); }
		}
		public bool IsTrafficGoogle
		{
			get { return isTrafficGoogle; }
			set { SetPropertyValue(ref isTrafficGoogle, value); }
		}
		public bool IsVisibleLoadMap
		{
			get { return isVisibleLoadMap; }
			set { SetPropertyValue(ref isVisibleLoadMap, value); }
		}
		public bool IsVisibleMyLocation
		{
			get { return isVisibleMyLocation; }
			set { SetPropertyValue(ref isVisibleMyLocation, value); }
		}
		public bool IsVisibleViewShapes
		{
			get { return isVisibleViewShapes; }
			set { SetPropertyValue(ref isVisibleViewShapes, value); }
		}
		public MapType MapTypes
		{
			get { return mapTypes; }
			set { SetPropertyValue(ref mapTypes, value); }
		}
		public ObservableCollection<Pin> Pines
		{
			get { return pines; }
			set { SetPropertyValue(ref pines, value); }
		}
		public Polyline PolylineRoute
		{
			get { return polylineRoute; }
			set { SetPropertyValue(ref polylineRoute, value); }
		}
		public Polyline PolylineRoutePart
		{
			get { return polylineRoutePart; }
			set { SetPropertyValue(ref polylineRoutePart, value); }
		}
		public CameraPosition CameraPosition
		{
			get { return cameraPosition; }
			set { SetPropertyValue(ref cameraPosition, value); }
		}

		public bool IsEditablePin
		{
			get { return isEditablePin; }
			set { SetPropertyValue(ref isEditablePin, value); }
		}
		public event EventHandler OnRefresh;
		/// <summary>
		/// Each read of a command property creates a new command instance.
		/// </summary>
		public ICommand CurrentLocationCommand => new RelayCommandAsync(CurrentLocation);
		public ICommand DefaultViewMapCommand => new RelayCommand(DefaultViewMap);
		public ICommand HideMapLayerCommand => new RelayCommand(HideMapLayerView);
		public ExtendedMap Map { get; set; }
		public ICommand ReliefViewCommand => new RelayCommand(ReliefView);
		public ICommand ReloadMapCommand => new RelayCommand(ReloadMap);
		public ICommand SatelliteViewMapCommand => new RelayCommand(SatelliteViewMap);
		public ICommand TrafficGoogleCommand => new RelayCommand(TrafficGoogle);
		public ICommand VisibleMapLayerViewCommand => new RelayCommand(VisibleMapLayerView);
		public Task<Stream> TakeSnapShot()
		{
			// Returns null while Map has not been assigned.
			return Map?.TakeSnapshot();
		}
		public MapViewModel(IMapService mapService, ILocationService locationService, ITrafficControlService trafficControlService)
		{
			Pines = new ObservableCollection<Pin>();
			PolylineRoute = new Polyline();
			PolylineRoutePart = new Polyline();
			this.mapService = mapService;
			this.locationService = locationService;
			this.trafficControlService = trafficControlService;
			ColorRelief = Color.Transparent;
			ColorSatellite = Color.Transparent;
			// These resource keys must exist in the application resources, or the cast fails when
			// the view model is built.
			ColorDefault = (Color)Xamarin.Forms.Application.Current.Resources["colorSecondary"];
			ColorTrafficGoogle = (Color)Xamarin.Forms.Application.Current.Resources["colorBlackText"];
			ImageTrafficGoogle = "traffic_google";
			MapTypes = MapType.Street;
			IsMapLayerView = false;
			IsTrafficGoogle = false;
		}
		#region - Public Method -
		public void CenterToRegion(List<double> latitudes, List<double> longitudes, double zoom)
		{
			// The centre is the plain average of the coordinates. For latitudes 10 and 20 the
			// camera targets 15.
			double latitude = Functions.GetAveragePoints(latitudes);
			double longitude = Functions.GetAveragePoints(longitudes);
			CameraPosition cameraPosition = new CameraPosition(new Position(latitude, longitude), zoom);
			CameraUpdate = CameraUpdateFactory.NewCameraPosition(cameraPosition);
		}
		public override async Task Initialize(object navigationData)
		{
			try
            {
                if (navigationData != null)
                {
					MapDto mapDto = navigationData as MapDto;
					if (mapDto != null)
					{
						// Action is stored before the switch runs because CreatePolyline reads it
						// to decide whether pins are appended or replaced.
						Action = mapDto.Action;
						if (mapDto.Value != null)
                        {
                            switch (mapDto.Action)
                            {
                                case ActionMap.MapAll:
                                    DisplayPermission(mapDto);
                                    if (mapDto.Value is List<EventModel> vehicles)
                                        await ShowAll(vehicles);

                                    break;
                                case ActionMap.MapPinSingle:
                                    if (mapDto.Value is List<EventModel> element)
                                        await UpdatePins(element);

                                    break;
                                case ActionMap.MapPinSingleById:
									if (mapDto.Value is EventModel eventModel)
										await UpdatePins(new List<EventModel>() { eventModel });

									break;
								case ActionMap.MapPolyline:
									DisplayPermission(mapDto);
									if (mapDto.Value is PolylineDto polylineDto)
                                        CreatePolyline(polylineDto);

                                    break;
                                case ActionMap.MapPins:
                                    DisplayPermission(mapDto);
                                    if (mapDto.Value is List<Coordinate> coordinates)
                                        await LocationCoordinates(coordinates, mapDto.IconPin, mapDto.Label);

                                    break;
                                case ActionMap.MapReportPolyline:
                                    DisplayPermission(mapDto);
                                    if (mapDto.Value is PolylineDto polylineReportDto)
                                    {
                                        // The event pin is placed first so that CreatePolyline,
                                        // seeing MapReportPolyline, keeps it and appends the route
                                        // pins.
                                        if (polylineReportDto.Event is not null)
                                           await ShowAll(new List<EventModel>() { polylineReportDto.Event });

                                        CreatePolyline(polylineReportDto);
                                    }

                                    break;
                                case ActionMap.MapAlarm:
                                    DisplayPermission(mapDto);
                                    if (mapDto.Value is AlarmModelV2 alarmoModel)
										await LocationAllPin(alarmoModel);

									break;
                                default:
                                    break;
                            }
                        }

                        // This check sits outside the Value test, so an editable map is enabled
                        // even when no data is passed.
                        if (mapDto.Action == ActionMap.MapEditable)
								IsEditablePin = true;
					}
				}
			}
			catch (Exception ex)
			{
				SendException(ex, ExceptionCode.ERROR_MAP);
			}
		}
		public void CenterToRegion(List<double> latitudes, List<double> longitudes)
		{
			double latitude = Functions.GetAveragePoints(latitudes);
			double longitude = Functions.GetAveragePoints(longitudes);
            // A single point gets a close street zoom of 16. Two or more points get a wide zoom of
            // 6 centred on their average.
            if (latitudes.Count == 1 || longitudes.Count == 1)
				CameraUpdate = CameraUpdateFactory.NewPositionZoom(new Position(latitude, longitude), 16);
            else 
				CameraUpdate = CameraUpdateFactory.NewPositionZoom(new Position(latitude, longitude), 6);
		}
		#endregion
		#region - Private Method -
		void CreatePolyline(PolylineDto polylineDto)
        {

			// The zoom stays at 1 only when there are no positions, and then the camera is not
			// moved at all.
			var zoom = 1d;
			if (polylineDto is not null && polylineDto.Position.Any())
			{
                List<double> latitudes = polylineDto.Position.Select(x => x.Latitude).ToList();
                List<double> longitudes = polylineDto.Position.Select(x => x.Longitude).ToList();
                // The distance is doubled before the zoom is derived, so the camera zooms out more
                // than for the bare distance and the whole route fits.
                zoom = Functions.GetZoom(Functions.GetDistance(latitudes, longitudes) * 2);
                switch (polylineDto.TypePolyline)
                {
                    case TypePolyline.Complete:
                        PolylineRoute = mapService.GetPolyline(polylineDto);
						if (Action == ActionMap.MapReportPolyline)
						{
							// A report track is drawn after ShowAll has set the vehicle pin, so
							// the route pins are added to the existing ones rather than replacing
							// them. A new collection is assigned so a binding to Pines sees the
							// change.
							var pins = Pines.ToList();
							pins.AddRange(mapService.GetPins(polylineDto.Position));
							Pines = new ObservableCollection<Pin>(pins);
						}
                        else
						{
							// Only a PolylineExtendDto carries start and end locations. For a
							// plain PolylineDto the addresses passed on are null.
							var p = polylineDto as PolylineExtendDto;
							Pines.Clear();
							Pines = mapService.GetPins(polylineDto.Position, p?.StartLocation?.Address, p?.EndLocation?.Address);
						}

                        break;
                    case TypePolyline.Part:
                        PolylineRoutePart = mapService.GetPolyline(polylineDto);
                        break;
                    default:
                        break;
                }
                CenterToRegion(latitudes, longitudes, zoom);
            }
        }
		async Task CurrentLocation()
		{
			try
			{
				base.AnalyticsSendEvent(Trace.MapFragment, "CurrentLocation");
				LocationCurrentMap(await locationService.GetCurrentLocation());
			}        
			catch (Exception ex)
			{
				SendException(ex, ExceptionCode.ERROR_GET_CURRENT_LOCATION);
			}        
		}
		/// <summary>
		/// Switches to the street layer and highlights only its button.
		/// </summary>
		void DefaultViewMap()
		{
			MapTypes = MapType.Street;
			ColorRelief = Color.Transparent;
			ColorSatellite = Color.Transparent;
			ColorDefault = (Color)Xamarin.Forms.Application.Current.Resources["colorSecondary"];
		}
		/// <summary>
		/// Sets the visibility of the refresh, my-location and shapes controls from the permission
		/// flags in the map data.
		/// </summary>
		void DisplayPermission(MapDto mapDto)
		{
			// Each control is visible only when its flag is set in Permissions. Other bits in the
			// value do not affect these three.
			IsVisibleLoadMap = (mapDto.Permissions & MapPermissions.Refresh) == MapPermissions.Refresh;
			IsVisibleMyLocation = (mapDto.Permissions & MapPermissions.LocationCurrent) == MapPermissions.LocationCurrent;
			IsVisibleViewShapes = (mapDto.Permissions & MapPermissions.Shape) == MapPermissions.Shape;
		}
		void HideMapLayerView()
		{
			IsMapLayerView = false;
		}
		Task LocationAllPin(AlarmModelV2 data)
        {
			List<double> latitudes = new List<double>();
			List<double> longitudes = new List<double>();

			data.Detail.alarms.ForEach(x =>
			{
				longitudes.Add(x.Coordinates.Longitude);
				latitudes.Add(x.Coordinates.Latitude);
			});
			// The alarm group pins replace every current pin. The camera is then centred on all
			// alarm coordinates, with the zoom taken from their spread.
			Pines = EnrichPin.EnrichLocationAlarmGroup(data);


			double zoom = 1;
			zoom = Functions.GetZoom(Functions.GetDistance(latitudes, longitudes));

			CenterToRegion(latitudes, longitudes, zoom);
			// The method does no asynchronous work and returns an already completed task.
			return Task.CompletedTask;
		}
        async Task LocationCoordinates(List<Coordinate> coordinates, string pinIcon, string label)
        {
			try
			{
                if (coordinates.Any())
				{
					// Without an icon the generic pins replace all current pins and the zoom
					// depends on the number of points. With an icon they are appended to the
					// existing pins and the camera zooms to 17.
					if (string.IsNullOrEmpty(pinIcon))
					{
						Pines.Clear();
						Pines = mapService.GetPinsGeneric(coordinates, pinIcon, label);
						CenterToRegion(coordinates.Select(x => x.Latitude).ToList(), coordinates.Select(x => x.Longitude).ToList());
					}
					else
					{
						Pines = new ObservableCollection<Pin>(Pines.Concat(mapService.GetPinsGeneric(coordinates, pinIcon, label)));
						CenterToRegion(coordinates.Select(x => x.Latitude).ToList(), coordinates.Select(x => x.Longitude).ToList(), 17);
					}
				}
			}
			catch (Exception ex)
			{
				SendException(ex);
				await DialogService.ShowDialogOptions(TranslateService.Get("strNotLocationVehicles"), "", "", "");
			}
		}
		void LocationCoordinatesMap(IEnumerable<EventModel> vehicles)
		{
			// Pins are replaced before the emptiness check, so an empty sequence clears the map
			// without moving the camera.
			Pines = mapService.GetPins(vehicles);
			var position = FlyweightLocation.ConvertLocationToCoordinate(vehicles);
            if (vehicles.Any())
            {
				List<double> latitudes = position.Select(x => x.Latitude).ToList();
				List<double> longitudes = position.Select(x => x.Longitude).ToList();
				// The zoom is derived from the spread of the points only when there is more than
				// one vehicle. A single vehicle falls through to the fixed zoom of 16.
				if (vehicles.Select(x => x.Latitude).Count() > 1)
				{
					double zoom = 1;
					zoom = Functions.GetZoom(Functions.GetDistance(latitudes, longitudes));
					CenterToRegion(latitudes, longitudes, zoom);
					return;
				}
				CenterToRegion(latitudes, longitudes);
			}
		}
		void LocationCurrentMap(Position position)
		{
			Pin pin = mapService.GetPin(position.Latitude, position.Longitude);
			// The location pin is added to the pins already shown. Repeated taps add further pins.
			Pines.Add(pin);
			CameraUpdate = CameraUpdateFactory.NewPositionZoom(position, 16);
		}
		/// <summary>
		/// Switches to the terrain layer and highlights only its button.
		/// </summary>
		void ReliefView()
		{
			MapTypes = MapType.Terrain;
			ColorSatellite = Color.Transparent;
			ColorDefault = Color.Transparent;
			ColorRelief = (Color)Xamarin.Forms.Application.Current.Resources["colorSecondary"];
		}
		void ReloadMap()
		{
			OnRefresh?.Invoke(this, new EventArgs());
		}
		/// <summary>
		/// Switches to the satellite layer and highlights only its button.
		/// </summary>
		void SatelliteViewMap()
		{
			MapTypes = MapType.Satellite;
			ColorSatellite = (Color)Xamarin.Forms.Application.Current.Resources["colorSecondary"];
			ColorDefault = Color.Transparent;
			ColorRelief = Color.Transparent;
		}
		async Task ShowAll(List<EventModel> vehicles)
        {
            try
            {
				// Vehicles in the NotReporting state are left out of both the pins and the
				// centring.
				LocationCoordinatesMap(vehicles.Where(v => v.State != VehicleState.NotReporting));
			}
            catch (Exception ex)
            {
				SendException(ex);
				await DialogService.ShowDialogOptions(TranslateService.Get("strNotLocationVehicles"), "", "", "");
			}
        }
		void TrafficGoogle()
		{
			IsTrafficGoogle = !IsTrafficGoogle;
			// The colour and icon follow the toggled IsTrafficGoogle value, so they must be set
			// after it changes.
			ColorTrafficGoogle = IsTrafficGoogle ? (Color)Xamarin.Forms.Application.Current.Resources["colorSecondary"] : (Color)Xamarin.Forms.Application.Current.Resources["colorBlackText"];
			ImageTrafficGoogle = IsTrafficGoogle ? "traffic_google_active" : "traffic_google";
		}
		async Task UpdatePins(List<EventModel> vehicles)
		{
			try
			{
			   // The existing Pines collection is passed to the map service, so the update acts on
			   // the pins currently shown.
			   await mapService.UpdatePins(vehicles, Pines);
			}
			catch (Exception ex)
			{
				SendException(ex);
			}
			finally
			{
				// The progress dialog is hidden whether or not the update failed.
				HideProgressDialog();
			}
		}
		void VisibleMapLayerView()
		{
			IsMapLayerView = !IsMapLayerView;
			base.AnalyticsSendEvent(Trace.MapFragment, "VisibleMapLayer");
		}
        #endregion
        #region - Public Method -
        public async Task<GooglePlacesModel> PickUpLocation()
        {
			GooglePlacesModel googlePlacesModel = new GooglePlacesModel();
			try
            {
				var moveCamera = Map.CameraPosition.Target;
				// Longitude is passed before latitude, and both are sent as strings formatted with
				// the current culture.
				var location = await trafficControlService.GetCurrentLocationInAddress(moveCamera.Longitude.ToString(), moveCamera.Latitude.ToString());
                if (location.Results.Count > 0)
				{
					// Only the first result is used.
					var address = location?.Results?.FirstOrDefault();
					googlePlacesModel = new GooglePlacesModel()
					{
						Description = address.FormattedAddress,
						PlaceId = address.PlaceId,
						Types = address.Types
					};
				}
				else
				{
					// An Id of "-1" marks that the lookup returned no address. If an exception
					// occurs, an empty model is returned instead.
					googlePlacesModel = new GooglePlacesModel()
					{
						Id = "-1"
					};
				}
				
			}
			catch (Exception ex)
			{
				SendException(ex, ExceptionCode.ERROR_MAP);
			}
			return googlePlacesModel;
		}
		/// <summary>
		/// The pins built from the coordinates and addresses are added to the ones already shown.
		/// Nothing is cleared.
		/// </summary>
		public void AddPines(List<Coordinate> coordinates, string startAddress, string endAddress)
		{
			foreach (var pin in mapService.GetPins(coordinates, startAddress, endAddress).ToList())
                Pines.Add(pin);
		}
		/// <summary>
		/// The given pins are appended one by one, so each addition raises its own collection
		/// change.
		/// </summary>
		public void AddPines(List<Pin> pins)
		{ 
			foreach (var pin in pins)
				Pines.Add(pin);
		}
        #endregion
    }
}
