namespace Alteza.Mobile.Cross.Services.Alarm
{
    using Alteza.Mobile.Cross.Cache;
    using Alteza.Mobile.Cross.Converters;
    using Alteza.Mobile.Cross.Enriching;
    using Alteza.Mobile.Cross.Providers.Translate;
    using Alteza.Mobile.Cross.ViewModels.Base;
    using Alteza.Mobile.Infrastructure.Repositories.Alarm;
    using Alteza.Mobile.Model.Alarm;
    using Alteza.Mobile.Model.Login;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// Wraps the alarm repository, caching alarm types and formatting alarm detail values.
    /// </summary>
    public class AlarmService : IAlarmService
    {
        /// <summary>
        /// Cache key shared by every read and write of the alarm type list.
        /// </summary>
        private const string ALARMTYPES = "AlarmType";
        private readonly IAlarmRepository alarmTypeRepository;
        private readonly ICacheService cacheService;
        private readonly ITranslateService translateService;

        /// <summary>
        /// Reads and writes the shared user, so a change here is visible to all users of
        /// SharedData.
        /// </summary>
        public UserModel User { get => SharedData.User; set => SharedData.User = value; }

        public AlarmService(IAlarmRepository alarmTypeRepository, ITranslateService translateService, ICacheService cacheService)
        {
            this.alarmTypeRepository = alarmTypeRepository;
            this.translateService = translateService;
            this.cacheService = cacheService;
        }

        public Task<AlarmAttendModel> AttendAlarm(SecurityModel security, AlarmModelV2 alarm, string commentAttend)
        {
            return this.alarmTypeRepository.AttendAlarm(security, alarm, commentAttend);
        }

        public Task<bool> DeleteAlarm(SecurityModel security, string alarmId)
        {
            return this.alarmTypeRepository.DeleteAlarm(security, alarmId);
        }

        /// <summary>
        /// The alarm is fetched before the types; the description is filled in from the types,
        /// changing the returned object in place.
        /// </summary>
        public async Task<AlarmModel> GetAlarm(UserModel user, string alarmId)
        {
           var dataAlarm = await this.alarmTypeRepository.GetAlarm(user.Security, alarmId);
           var alarmsTypes = await this.GetAlarmsTypes(user);

            EnrichAlarm.EnrichAlarmDescription(dataAlarm, alarmsTypes);

            return dataAlarm;
        }

        public async Task<ObservableCollection<AlarmModelV2>> GetAlarms(UserModel user)
        {
            return await this.alarmTypeRepository.GetAlarms(user.Security, this.translateService.GetCultureName());
        }

        public async Task<AlarmModelV2> GetAlarmById(string alarmid)
        {
            var alarms = await this.alarmTypeRepository.GroupAlarmById(alarmid);

            return alarms;
        }


        /// <summary>
        /// Alarm types are cached for 300 seconds under one key, whatever the user or culture.
        /// </summary>
        public async Task<List<AlarmTypeModel>> GetAlarmsTypes(UserModel user)
        {

            List<AlarmTypeModel> alarmsTypes;

            if (this.cacheService.Exists(ALARMTYPES))
            {
                alarmsTypes = cacheService.Get<List<AlarmTypeModel>>(ALARMTYPES);

                // A cached empty list is treated as a miss and fetched again, so an empty result
                // is never kept as a valid answer.
                if (!alarmsTypes.Any())
                {
                    alarmsTypes = await this.alarmTypeRepository.GetAlarmsTypes(this.translateService.GetCultureName(), user);
                    this.cacheService.AddItem(ALARMTYPES, alarmsTypes, TimeSpan.FromSeconds(300));
                }
            }
            else
            {
                alarmsTypes = await this.alarmTypeRepository.GetAlarmsTypes(this.translateService.GetCultureName(), user);
                this.cacheService.AddItem(ALARMTYPES, alarmsTypes, TimeSpan.FromSeconds(300));
            }

            return alarmsTypes;
        }

        public async Task<AlarmModel> GetAlarmWithAnnotations(UserModel user, string alarmId)
        {
            return await this.alarmTypeRepository.GetAlarmWithAnnotations(user.Security, alarmId);
        }

        /// <summary>
        /// Values of type "units" are converted as speeds and "time" values as seconds; other types
        /// stay as returned.
        /// </summary>
        public async Task<AlarmModel> GetAlarmWithoutAction(SecurityModel security, string alarmId, string language)
        {
            
            AlarmModel alarmDetail = await alarmTypeRepository.GetAlarmWithoutAction(security, alarmId, language);
            // Null or empty detail data is returned untouched.
            if (alarmDetail.Data != null && alarmDetail.Data.Any())
            {
                SpeedToKilometersMilesConverter _converterSpeedToKilometersMiles = new SpeedToKilometersMilesConverter();
                SecondsToStringFormatConverter _converterSecondsToStringFormat = new SecondsToStringFormatConverter();
                foreach (InfoModel item in alarmDetail.Data)
                {
                    switch (item.Type)
                    {
                        case "units":
                            item.Value = _converterSpeedToKilometersMiles.Convert(item.Value, typeof(string), null, null);
                            break;
                        case "time":
                            // A null or non-integer time value is left as is, e.g. "90" is
                            // formatted but "1.5" is not.
                            if (!(item.Value is null))
                            {
                                int number;
                                if (int.TryParse(item.Value.ToString(), out number))
                                {
                                    item.Value = _converterSecondsToStringFormat.Convert(number, typeof(int), null, null);
                                }
                            }
                            break;
                    }
                }
            }
            
            return alarmDetail;
        }

        /// <summary>
        /// Marks as read every alarm grouped under the given alarm's detail in one call.
        /// </summary>
        public Task<bool> ReadAlarm(SecurityModel security, AlarmModelV2 alarm)
        {
            List<string> ids = this.GetAlarmId(alarm);
            return this.alarmTypeRepository.ReadAlarm(security, ids);
        }

        /// <summary>
        /// Collects the ids in the order of Detail.Alarms; an empty group gives an empty list.
        /// </summary>
        private List<string> GetAlarmId(AlarmModelV2 alarms)
        {
            List<string> alarmIds = new List<string>();
            alarms.Detail.Alarms.ForEach(x =>
            {
                alarmIds.Add(x.AlarmId);
            });

            return alarmIds;
        }
    }
}
