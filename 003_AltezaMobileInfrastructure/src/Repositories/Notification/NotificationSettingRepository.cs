using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Exceptions;
using Alteza.Mobile.Infrastructure.Repositories.Notification;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Notification;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.Notification
{
    public class NotificationSettingRepository : INotificationSettingRepository
    {
        private readonly string ApiUriNotification;

        public NotificationSettingRepository(ISettings settings)
        {
            ApiUriNotification = settings.Services.Alarm.UrlServiceFormatter();
        }

        /// <summary>
        /// Every failure, including a failed response, is wrapped in InfrastructureException
        /// holding only the message, so the original exception type and inner exception are lost.
        /// </summary>
        public Task<List<NotificationSettingModel>> Get(UserModel user, string cultureName)
        {
            try
            {
                var result =  HttpService.Get<List<NotificationSettingModel>>($"{ApiUriNotification}/v2/Alarm/typesalarms?" +
                   $"cultureName={cultureName}&" +
                   $"userName={user.Security.UserName}").Result;
                if (result.IsException)
                    throw new InfrastructureException("",result.Exception);

                return Task.FromResult(result.Data);
            }
            catch (Exception ex)
            {
                throw new InfrastructureException(ex.Message);
            }
        }

        /// <summary>
        /// Sends only the alarm type id, the push flag and the user name; other setting fields are
        /// not saved.
        /// </summary>
        public Task<bool> Save(UserModel user, NotificationSettingModel notificationSetting)
        {
            try
            {
                var typeAlarmsRequest = new NotificationRequest
                {
                    AlarmTypeId = notificationSetting.Id,
                    IsEnabledPushNotification = notificationSetting.IsEnabledPushNotification,
                    UserName = user.Security.UserName,
                };
                var result =  HttpService.Put($"{ApiUriNotification}/v2/Alarm/userNotification", typeAlarmsRequest).Result;
                if (result.IsException)
                {
                    throw result.Exception;
                }
                    

                return Task.FromResult(result.Data);
            }
            catch (Exception ex)
            {
                throw new InfrastructureException(ex.Message);
            }
        }
    }
}
