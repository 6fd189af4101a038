using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Repositories.Preference;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Preference;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace Alteza.Mobile.Infrastructure.Repositories.Preference
{
    public class PreferenceRepository : IPreferenceRepository
    {
        private readonly string urlApp;
        private readonly string urlPreference;

        public PreferenceRepository(ISettings settings)
        {
            urlPreference = settings.Services.User.UrlServiceFormatter();
            urlApp = settings.Services.App.UrlServiceFormatter();
        }

        /// <summary>
        /// Blocks on the HTTP call with .Result and returns an already completed task; the request
        /// runs synchronously on the caller's thread.
        /// </summary>
        public Task<string> GetAppVersion(string SO)
        {
            // Failures arrive as a result flag, not as a thrown exception, so each call rethrows
            // result.Exception itself.
            var result =  HttpService.Get<string>($"{urlApp}/General?SO={SO}").Result;
            if (result.IsException)
            {
                throw result.Exception;
            }
            return Task.FromResult(result.Data);
        }

        public Task<List<TimeZoneModel>> GetTimeZone(SecurityModel security)
        {
            var result = HttpService.Get<List<PreferenceResponse>>( $"{urlPreference}/v2/Preference/timezones").Result;

            if (result.IsException)
            {
                throw result.Exception;
            }
           
            return Task.FromResult(MapRequestToModel(result.Data));
        }

        public Task<bool> SavePreferenceUser(SecurityModel security, PreferenceUserDto preferenceUserDto)
        {
            var preferenceRequest = MapModelToRequest(preferenceUserDto.UserName, preferenceUserDto);

            var result = HttpService.Post($"{urlPreference}/v2/Preference", preferenceRequest).Result;

            if (result.IsException)
            {
                throw result.Exception;
            }

            return Task.FromResult(true);
        }

        #region MAPS
        /// <summary>
        /// The user is taken from the userName argument, not from the DTO; the only caller here
        /// passes the DTO's own UserName.
        /// </summary>
        private static PreferenceRequest MapModelToRequest(string userName, PreferenceUserDto preferenceUserDto)

        {
            PreferenceRequest payModel = new PreferenceRequest
            {
                HoursDifference = preferenceUserDto.HoursDifference,
                Measure = preferenceUserDto.Measure,
                User = userName,

                Zone = preferenceUserDto.Zone,
                TimeZone = preferenceUserDto.TimeZone
            };
            return payModel;
        }

        /// <summary>
        /// A null response gives an empty list, not null.
        /// </summary>
        private static List<TimeZoneModel> MapRequestToModel(List<PreferenceResponse> preferenceResponse)
        {
            List<TimeZoneModel> timeZoneModel = new List<TimeZoneModel>();
            if (preferenceResponse != null)
            {
                foreach (PreferenceResponse item in preferenceResponse)
                {
                    TimeZoneModel timeZone = new TimeZoneModel
                    {
                        DescriptionZone = item.TimeZone,
                        HoursDifference = item.HoursDifference,
                        Measure = item.Measure,
                        Zone = item.Zone
                    };
                    timeZoneModel.Add(timeZone);
                }
            }
            return timeZoneModel;
        }
        #endregion
    }
}
