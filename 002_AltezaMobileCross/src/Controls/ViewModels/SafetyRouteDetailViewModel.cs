using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Model.SafetyRoute;
using System;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Controls.ViewModels
{
    /// <summary>
    /// Shows the estimated time and distance of a safety route. The estimates are recomputed on
    /// every assignment of ServiceSource.
    /// </summary>
    public class SafetyRouteDetailViewModel : ViewModelBase
    {
        #region Properties

        private SafetyRouteModel serviceSource;
        public SafetyRouteModel ServiceSource
        {
            get
            {
                return serviceSource;
            }
            set
            {
                SetPropertyValue(ref serviceSource, value);
                // Runs after the value is stored so that SetSource reads the new route. Assigning
                // null is not supported, because SetSource reads ServiceSource.ActiveService.
                SetSource();
            }
        }

        private string estimatedTime;
        public string EstimatedTime
        {
            get
            {
                return estimatedTime;
            }
            set
            {
                SetPropertyValue(ref estimatedTime, value);
            }
        }

        private string estimatedDistance;
        public string EstimatedDistance
        {
            get
            {
                return estimatedDistance;
            }
            set
            {
                SetPropertyValue(ref estimatedDistance, value);
            }
        }

        
        public MapViewModel MapView { get; set; }

        #endregion


        #region Constructor
        public SafetyRouteDetailViewModel()
        {
            // ServiceSource is null on a new instance, so the estimates are filled later by the
            // setter.
            if(ServiceSource==null)
            {
                return;
            }
            SetSource();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Convert seconds to hour and minute, in human-readable format
        /// </summary>
        /// <returns>Human-readable time</returns>
        string ConvertTime(int time)
        {
            int h = time / 3600;
            int m = (time - (h * 3600)) / 60;

            return h.ToString() + " h " + m.ToString() + " min";
        }

        /// <summary>
        /// Allows you to show in a human readable way the value of the meters received
        /// </summary>
        /// <param name="meters">Meters to be converted</param>
        /// <returns>String with the converted value</returns>
        string ConvertDistance(int meters)
        {
            // Whole kilometres are truncated from 1000 m up, so 1999 gives "1 km" and 850 gives
            // "850 mts".
            return (meters >= 1000 ? meters /1000 : meters).ToString() + (meters >= 1000 ? " km" : " mts");
        }

        void SetSource()
        {
            // For an inactive route the previous estimates are left unchanged.
            if (ServiceSource.ActiveService)
            {
                //First validate that the event has already been received
                if (ServiceSource.LastLocation != null)
                {
                    // Live values from the last received location take precedence over the planned
                    // estimate.
                    EstimatedTime = ConvertTime(ServiceSource.LastLocation.ArrivalTime);
                    // The cast to int drops the fractional metres.
                    EstimatedDistance = ConvertDistance((int)ServiceSource.LastLocation.ArrivalDistance);

                }
                else//if no event received, is added calculation of service estimation
                {
                    // Duration and Distance must have values here, because .Value throws on null.
                    EstimatedTime = ConvertTime(ServiceSource.Duration.Value);
                    EstimatedDistance = ConvertDistance(ServiceSource.Distance.Value);
                }
            }                
        }
        #endregion
    }
}
