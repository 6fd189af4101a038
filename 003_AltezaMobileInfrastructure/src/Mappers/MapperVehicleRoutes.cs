using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.VehicleRoute;
using System.Collections.Generic;
using System.Linq;

namespace Alteza.Mobile.Infrastructure.Mappers
{
    internal static class MapperVehicleRoutes
    {
        /// <summary>
        /// A null or empty list gives an empty list.
        /// </summary>
        public static List<VehicleRouteEventModel> MapToEntity(List<VehicleRouteResponse> models)
        {
            var list = new List<VehicleRouteEventModel>();
            if (models != null && models.Any())
            {
                foreach (var item in models)
                {
                    list.Add(MapToEntity(item));
                }
            }
            return list;
        }

        public static VehicleRouteEventModel MapToEntity(VehicleRouteResponse model)
        {
            // StoppedEvents must be assigned before HasStoppedEvents and the stop summaries are
            // worked out, because both read it.
            VehicleRouteEventModel vehicleRouteEventModel = new VehicleRouteEventModel();
            vehicleRouteEventModel.Distance = model.Distance;
            vehicleRouteEventModel.EndAddress = model.EndAddress;
            vehicleRouteEventModel.EndDate = model.EndDate;
            vehicleRouteEventModel.Events = MapToEntity(model.Events);
            vehicleRouteEventModel.Ignition = model.Ignition;
            vehicleRouteEventModel.InitialAddress = model.InitialAddress;
            vehicleRouteEventModel.InitialDate = model.InitialDate;
            vehicleRouteEventModel.ServiceCode = model.ServiceCode;
            // State text is mapped case-insensitively, and unknown values fall back to Detenido.
            vehicleRouteEventModel.State = GetCurrentDayState(model.State);
            vehicleRouteEventModel.StoppedEvents = MapToEntity(model.StoppedEvents);
            vehicleRouteEventModel.HasStoppedEvents = vehicleRouteEventModel.StoppedEvents.Any();
            vehicleRouteEventModel.Selected = false;

            // A moving vehicle has no current stop, so both stop summaries are cleared to null. In
            // every other state each summary is always non-null.
            if (vehicleRouteEventModel.State != VehicleState.Movimiento)
            {
                vehicleRouteEventModel.StoppedOffEvent = FillStoppedOffEvent(vehicleRouteEventModel.StoppedEvents);
                vehicleRouteEventModel.StoppedIdleEvent = FillStoppedIdleEvent(vehicleRouteEventModel.StoppedEvents);
            }
            else
            {
                vehicleRouteEventModel.StoppedOffEvent = null;
                vehicleRouteEventModel.StoppedIdleEvent = null;
            }

            vehicleRouteEventModel.Time = model.Time;
            vehicleRouteEventModel.TimeTm = model.TimeTm;
            vehicleRouteEventModel.TimeTs = model.TimeTs;

            return vehicleRouteEventModel;
        }

        public static List<EventDayModel> MapToEntity(List<EventDayResponse> eventsDayResponse)
        {
            var list = new List<EventDayModel>();
            if (eventsDayResponse != null && eventsDayResponse.Any())
            {
                foreach (var item in eventsDayResponse)
                {
                    list.Add(MapToEntity(item));
                }
            }
            return list;
        }

        public static EventDayModel MapToEntity(EventDayResponse eventDayResponse)
        {
            return new EventDayModel()
            {
                Address = eventDayResponse.Address,
                Date = eventDayResponse.Date,
                DateGMT = eventDayResponse.DateGMT,
                Department = eventDayResponse.Department,
                Distance = eventDayResponse.Distance,
                Id = eventDayResponse.Id,
                Ignition = eventDayResponse.Ignition,
                Latitude = eventDayResponse.Latitude,
                Longitude = eventDayResponse.Longitude,
                Municipality = eventDayResponse.Municipality,
                Odometer = eventDayResponse.Odometer,
                ServiceCode = eventDayResponse.ServiceCode,
                Speed = eventDayResponse.Speed
            };
        }

        public static List<StoppedEventModel> MapToEntity(List<StoppedEventResponse> stoppedEventResponse)
        {
            var list = new List<StoppedEventModel>();
            if (stoppedEventResponse != null && stoppedEventResponse.Any())
            {
                foreach (var item in stoppedEventResponse)
                {
                    list.Add(MapToEntity(item));
                }
            }
            return list;
        }

        public static StoppedEventModel MapToEntity(StoppedEventResponse stoppedEventResponse)
        {
            return new StoppedEventModel()
            {
                Ignition = stoppedEventResponse.Ignition,
                StoppedType = stoppedEventResponse.StoppedType,
                Time = stoppedEventResponse.Time,
                TimeFormatString = stoppedEventResponse.TimeFormatString
            };
        }

        /// <summary>
        /// Returns the last Offline event in the list, or an empty StoppedEventModel if there is
        /// none, so callers never receive null.
        /// </summary>
        public static StoppedEventModel FillStoppedOffEvent(List<StoppedEventModel> stoppedEventModels)
        {
            StoppedEventModel stoppedEventModel = new StoppedEventModel();

            foreach (var item in stoppedEventModels)
            {
                if (item.StoppedType == StoppedType.Offline)
                {
                    stoppedEventModel = item;
                }
            }
            return stoppedEventModel;
        }

        /// <summary>
        /// Same rule as FillStoppedOffEvent but for StoppedIdle: the last match wins, and an empty
        /// model is returned when nothing matches.
        /// </summary>
        public static StoppedEventModel FillStoppedIdleEvent(List<StoppedEventModel> stoppedEventModels)
        {
            StoppedEventModel stoppedEventModel = new StoppedEventModel();

            foreach (var item in stoppedEventModels)
            {
                if (item.StoppedType == StoppedType.StoppedIdle)
                {
                    stoppedEventModel = item;
                }
            }
            return stoppedEventModel;
        }

        /// <summary>
        /// A null state throws at ToUpper. Any text not listed keeps the Detenido default.
        /// </summary>
        private static VehicleState GetCurrentDayState(string state)
        {
            var res = VehicleState.Detenido;
            switch (state.ToUpper())
            {
                case "EN MOVIMIENTO":
                    res = VehicleState.Movimiento;
                    break;
                case "DETENIDO":
                    res = VehicleState.Detenido;
                    break;
                case "APAGADO":
                    res = VehicleState.Apagado;
                    break;
                // The match needs the accented Ñ. "SIN SENAL" without it falls through to
                // Detenido.
                case "SIN SEÑAL":
                    res = VehicleState.SinSenal;
                    break;
            }
            return res;
        }
    }
}
