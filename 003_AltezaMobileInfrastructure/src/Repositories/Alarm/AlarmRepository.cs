using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Mappers;
using Alteza.Mobile.Model.Alarm;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Login;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Alteza.Mobile.Infrastructure.Exceptions;

namespace Alteza.Mobile.Infrastructure.Repositories.Alarm
{
    /// <summary>
    /// Alarm queries and actions against the Alarm and Alerts services. Apart from
    /// GetAlarmWithoutAction, these calls send no Authorization header.
    /// </summary>
    public class AlarmRepository : IAlarmRepository
    {

        private readonly string urlAlarm;
        private readonly string urlAlarmType;
        private readonly string urlAlert;
        public const string CHANNEL = "APP";



        public AlarmRepository(ISettings settings)
        {
            // Both the alarm-type base URL and the alarm base URL come from the same Alarm
            // setting.
            urlAlarmType = HttpService.UrlServiceFormatter(settings.Services.Alarm);
            urlAlarm = HttpService.UrlServiceFormatter(settings.Services.Alarm);
            urlAlert = HttpService.UrlServiceFormatter(settings.Services.Alerts);
        }

        public Task<bool> DeleteAlarm(SecurityModel security, string alarmId)
        {
            TimeSpan time = TimeSpan.FromSeconds(10);

            // The dto carries the alarm id and the user name, as the read call does.
            OperationAlarmDto dto = new List<string> { alarmId }.ConvertToDto(security.UserName);

            RestHttpResponse<string> response = HttpService.Post<string>($"{urlAlarm}/Alarm/delete", dto, time).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            // Only an HTTP 200 counts as deleted. Any other status that is not an exception
            // returns false.
            return Task.FromResult(response.StatusCode == HttpStatusCode.OK);
        }

        public Task<AlarmModel> GetAlarm(SecurityModel security, string alarmId)
        {


            TimeSpan time = TimeSpan.FromSeconds(10);


            RestHttpResponse<AlarmResponse> response = HttpService.Get<AlarmResponse>($"{urlAlarm}/alarm/{alarmId}", time).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            // If the service returns no body, this throws NullReferenceException.
            return Task.FromResult(response.Data.MapToEntity());
        }

        public Task<ObservableCollection<AlarmModelV2>> GetAlarms(SecurityModel security, string culture)
        {

            ObservableCollection<AlarmModelV2> listAlarm = new ObservableCollection<AlarmModelV2>();

            TimeSpan time = TimeSpan.FromSeconds(30);

            RestHttpResponse<List<AlarmResponseV2>> response = HttpService.Get<List<AlarmResponseV2>>($"{urlAlarm}/v2/Alarm/groupalarmbyuser?cultureName={culture}&userName={security.UserName}", time).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }
            // A null or empty list leaves the empty collection in place, so callers never get
            // null.
            if (response.Data != null)
            {
                if (response.Data.Any())
                {
                    listAlarm = response.Data.MapToEntity();
                }
            }

            return Task.FromResult(listAlarm);
        }

        public Task<AlarmModelV2> GroupAlarmById(string alarmid)
        {
            // Returns null when the service answers with no body.
            AlarmModelV2 alarm = null;
            TimeSpan time = TimeSpan.FromSeconds(30);

            RestHttpResponse<AlarmResponseV2> response = HttpService.Get<AlarmResponseV2>($"{urlAlarm}/v2/Alarm/groupalarmbyid?id={alarmid}", time).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }
            if (response.Data != null)
            {
                alarm = response.Data.MapToEntity();
            }

            return Task.FromResult(alarm);
        }

        public Task<AlarmAttendModel> AttendAlarm(SecurityModel security, AlarmModelV2 alarms, string commentAttend)
        {
            TimeSpan time = TimeSpan.FromSeconds(12);

            // Tags the request with the "APP" channel and the user name from the security model.
            AttendAlarmRequest dto = Alteza.Mobile.Infrastructure.Mappers.MapperAlarms.MapToModel(security.UserName, alarms, commentAttend, CHANNEL);

            RestHttpResponse<AlarmAttendResponse> response = HttpService.Post<AlarmAttendResponse>($"{urlAlarm}/v2/Alarm/attend", dto, time).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }
            if(response.Data == null)
            {
                // An empty body produces a default AlarmAttendModel rather than null.
                return Task.FromResult(new AlarmAttendModel());
            }

            AlarmAttendModel resultAttend = response.Data.ConvertToAttendModel();

            return Task.FromResult(resultAttend);


        }

        public Task<bool> ReadAlarm(SecurityModel security, List<string> alarmIds)
        {
            TimeSpan time = TimeSpan.FromSeconds(8);

            // The ids and user name are packed into one dto, so the whole list is marked read in a
            // single request.
            OperationAlarmDto dto = alarmIds.ConvertToDto(security.UserName);

            RestHttpResponse<string> response = HttpService.Post<string>($"{urlAlarm}/v2/Alarm/read", dto, time).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            return Task.FromResult(response.StatusCode == HttpStatusCode.OK);
        }
        public Task<List<AlarmTypeModel>> GetAlarmsTypes(string culture, UserModel user)
        {

            try
            {
                // No timeout is passed here, so HttpService's default applies.
                RestHttpResponse<List<AlarmTypeModel>> response = HttpService.Get<List<AlarmTypeModel>>($"{urlAlarmType}/alarm/alarmtype/language/{culture}/country/{user.CountryId}").Result;
                if (response.IsException)
                {
                    // This wrapped exception is caught below and rethrown with only its message.
                    // That empty message drops the inner exception.
                    throw new InfrastructureException("", response.Exception);
                }
                return Task.FromResult(response.Data);
            }
            catch (Exception ex)
            {
                throw new InfrastructureException(ex.Message);
            }
        }


        public Task<AlarmModel> GetAlarmWithAnnotations(SecurityModel security, string alarmId)
        {


            TimeSpan time = TimeSpan.FromSeconds(10);


            RestHttpResponse<AlarmResponse> response = HttpService.Get<AlarmResponse>($"{urlAlarm}/Alarm/getalarmwithannotations/{alarmId}", time).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            return Task.FromResult(response.Data.MapToEntity());
        }

        public Task<AlarmModel> GetAlarmWithoutAction(SecurityModel security, string alarmId, string language)
        {

            Dictionary<string, string> headers = new Dictionary<string, string>()
            {
                {"Authorization", security.TokenJwt??"" }
            };

            RestHttpResponse<AlertResponse> apiResponse = HttpService.Get<AlertResponse>($"{urlAlert}/alarmas/ObtenerAlarma?id={alarmId}", headers).Result;
            // When Data is null without an exception, apiResponse.Exception may itself be null. In
            // that case `throw` raises NullReferenceException.
            if(apiResponse.Data == null || apiResponse.IsException)
            {
                throw apiResponse.Exception;
            }
            // The language is passed to the mapper so it can localise the alarm text.
            return Task.FromResult(apiResponse.Data.MapToEntity(language));

        }
    }


}
