using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Vehicle;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alteza.Mobile.Infrastructure.Mappers
{
    internal static class MapperVehicles
    {
        public static List<EventModel> MapToEntity(this List<EventVehicleResponse> models)
        {
            var list = new List<EventModel>();
            if (models != null && models.Any())
            {
                foreach (var item in models)
                {
                    list.Add(MapToEntity(item));
                }
            }
            return list;
        }

        public static EventModel MapToEntity(this EventVehicleResponse model)
        {
            return new EventModel()
            {
                Address = model.Address,
                AddressTown = model.AddressTown,
                BatteryLevel = model.LevelBattery,
                Date = model.GenerationDateGMT,
                DeviceType = model.DeviceType,
                FullAddress = string.IsNullOrEmpty(model.AddressTown) ? model.Address : $"{model.Address}, {model.AddressTown}",
                Ignition = model.Ignition,
                Latitude = model.Latitude,
                Longitude = model.Longitude,
                MinStopped = model.MinStopped,
                ServiceCode = model.ServiceCode,
                Speed = model.Speed,
                State = GetState(model.State, model.GenerationDateGMT),
                Temperature = SplitValuesTemperature(model.Temperature),
                WayDirection = model.Heading,
                ReportStatus = string.IsNullOrEmpty(model.LocationStatus) ? "Report" : model.LocationStatus,
                Alias = model.Name
            };
        }

        internal static List<InfoVehicleModel> MapToEntity(List<InfoVehicleResponse> data)
        {
            var list = new List<InfoVehicleModel>();
            if (data != null && data.Any())
            {
                foreach (var item in data)
                {
                    list.Add(new InfoVehicleModel() { DeviceSerial = item.DeviceSerial, Name= item.Name, ServiceCode = item.ServiceCode, State = item.State, VinNumber = item.VinNumber });
                }
            }
            return list;
        }

        /// <summary>
        /// A report older than two hours overrides the service state with SinSenal. A missing state
        /// is NoReport, and that is never overridden.
        /// </summary>
        private static VehicleState GetState(string state, DateTime generationDateGMT)
        {
            VehicleState vehicleState = default(VehicleState);
            if (string.IsNullOrEmpty(state))
            {
                state = "NoReport";
            }

            if (state != "NoReport")
            {
                // The comparison is against UtcNow, so generationDateGMT must be in UTC; a local
                // time would shift the two-hour window.
                if (generationDateGMT < DateTime.UtcNow.AddHours(-2))
                {
                    state = "SinSenal";
                }
            }

            // Matching is case-sensitive. An unknown state returns default(VehicleState), whatever
            // the first enum member is.
            switch (state)
            {
                case "Apagado":
                    vehicleState = VehicleState.Apagado;
                    break;
                case "Movimiento":
                    vehicleState = VehicleState.Movimiento;
                    break;
                case "Detenido-Ralenti":
                    vehicleState = VehicleState.Detenido;
                    break;
                case "SinSenal":
                    vehicleState = VehicleState.SinSenal;
                    break;
                case "Detenido":
                    vehicleState = VehicleState.Detenido;
                    break;
                case "NoReport":
                    vehicleState = VehicleState.NoReporta;
                    break;
            }
            return vehicleState;
        }

        /// <summary>
        /// Turns pipe-separated readings into display text, for example "20|25" becomes "20 °C / 25
        /// °C". Null, empty or "N/A|N/A" gives null.
        /// </summary>
        private static string SplitValuesTemperature(string temperature)
        {
            string temp = null;
            if (!string.IsNullOrEmpty(temperature) &&
                temperature != "N/A|N/A")
            {
                temp = String.Join(" °C / ", temperature.Split('|')) + " °C";
            }

            return temp;
        }
    }
}
