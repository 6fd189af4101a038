using Alteza.Mobile.Cross.Cache;
using Alteza.Mobile.Infrastructure.Repositories.Feedback;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Feedback;
using Alteza.Mobile.Model.Login;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Alteza.Mobile.Cross.Services.Feedback
{
    public class FeedbackService : IFeedbackService
    {
        private const string FeedbackKey = "Feedback";
        private const string FeedbackAlarmsKey = "FeedbackAlarms";
        private readonly ICacheService cacheService;
        private readonly IFeedbackRepository feedbackRepository;

        public FeedbackService(IFeedbackRepository feedbackRepository, ICacheService cacheService)
        {
            this.feedbackRepository = feedbackRepository;
            this.cacheService = cacheService;
        }

        /// <summary>
        /// The question is asked at most once per cache window. Monitoring uses its own key, and
        /// every other module, including null, shares the generic key. While the entry exists this
        /// returns false without calling the server.
        /// </summary>
        public async Task<bool> AskUser(SecurityModel security, string userName, Modules? module)
        {
            bool response = false;
            string cacheKey = string.Empty;
            cacheKey = module == Modules.Monitoring ? FeedbackAlarmsKey : FeedbackKey;
            if (!cacheService.Exists(cacheKey))
            {
                // Waits 5 seconds before asking, so this call always takes at least that long when
                // no cache entry exists.
                await Task.Delay(TimeSpan.FromSeconds(5));
                // The entry expires at local midnight. For example, at 22:30 it lasts 1.5 hours,
                // so the user is asked at most once per day per key.
                TimeSpan expiredIn = DateTime.Now.Date.AddDays(1).Subtract(DateTime.Now);
                response = await feedbackRepository.AskUser(security, userName, module);
                cacheService.AddItem(cacheKey, response, expiredIn);
            }

            return response;
        }

        public Task<FeedbackModel> GetQuestions(SecurityModel security, Modules? module)
        {
            return feedbackRepository.GetQuestions(security, module);
        }

        public Task<bool> Save(SecurityModel security, FeedbackModel feedbackModel)
        {
            FeedbackDto feedbackDto = new FeedbackDto
            {
                Comments = feedbackModel.Comment,
                DeviceName = DeviceInfo.Name,
                FeedbackId = feedbackModel.FeedbackId,
                Idiom = DeviceInfo.Idiom.ToString(),
                Manufacturer = DeviceInfo.Manufacturer,
                Model = DeviceInfo.Model,
                Platform = DeviceInfo.Platform.ToString(),
                SelectValue = feedbackModel.Reactions.FirstOrDefault(s => s.Selected).Value,
                UserName = security.UserName,
                Version = DeviceInfo.VersionString,
            };

            return feedbackRepository.Save(security, feedbackDto);
        }
    }
}
