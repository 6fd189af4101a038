using System;
using System.Linq;
using System.Threading.Tasks;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Feedback;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Model.Enumerations;

namespace Alteza.Mobile.Infrastructure.Repositories.Feedback
{
    /// <summary>
    /// Asks whether a user may take a satisfaction survey, loads its questions and posts the
    /// answers.
    /// </summary>
    public class FeedbackRepository : IFeedbackRepository
    {
        private readonly string urlFeedbackApp;

        public FeedbackRepository(ISettings settings)
        {
            urlFeedbackApp = HttpService.UrlServiceFormatter(settings.Services.Feedback);
        }

        /// <summary>
        /// Method Request if user can do the Survey
        /// </summary>
        /// <param name="userName">customerId</param>
        public async Task<bool> AskUser(SecurityModel security, string userName, Modules? module)
        {
            var feedbackusermethod = string.Empty;

            // A null module formats as an empty string, so the module query parameter is left off
            // entirely rather than sent blank.
            if (string.IsNullOrEmpty(module.ToString()))
                feedbackusermethod = $"{urlFeedbackApp}/api/Survey/validateUsersModule/{userName}/App";
            else
                feedbackusermethod = $"{urlFeedbackApp}/api/Survey/validateUsersModule/{userName}/App?module={module}";

            // This check allows twenty seconds, while loading the questions allows only one.
            var restHttpResponse = await HttpService.Get<bool>(feedbackusermethod, new Dictionary<string, string>(), TimeSpan.FromSeconds(20)).ConfigureAwait(false);

            if (restHttpResponse.IsException) throw restHttpResponse.Exception;

            return restHttpResponse.Data;
        }

        /// <summary>
        /// Method that return the survet
        /// </summary>
        public async Task<FeedbackModel> GetQuestions(SecurityModel security, Modules? module)
        {
            var getquestionsmethod = string.Empty;

            // Same rule as AskUser: the module filter is added only when a module is given.
            if (string.IsNullOrEmpty(module.ToString()))
                getquestionsmethod = $"{urlFeedbackApp}/api/Survey/feedbackModule/app/";


            else
                getquestionsmethod = $"{urlFeedbackApp}/api/Survey/feedbackModule/app/?module={module}";

            // The one-second timeout makes a slow survey service fail here and throw below.
            var restHttpResponse = await HttpService.Get<List<QuestionResponse>>(getquestionsmethod, new Dictionary<string, string>(), TimeSpan.FromSeconds(1)).ConfigureAwait(false);

            if (restHttpResponse.IsException) throw restHttpResponse.Exception;

            // The survey is built from the first Reaction item and the first Comment item in the
            // response.
            return MapToModel(restHttpResponse.Data, QuestionResponse.OptionType.Reaction, QuestionResponse.OptionType.Comment);
        }

        /// <summary>
        /// Method that save the feedback
        /// </summary>
        public async Task<bool> Save(SecurityModel security, FeedbackDto feedbackDto)
        {
            var restHttpResponse = await HttpService.Post<bool>($"{urlFeedbackApp}/api/Survey/feedback", feedbackDto, new Dictionary<string, string>());

            if (restHttpResponse.IsException) throw restHttpResponse.Exception;

            return restHttpResponse.Data;
        }

        #region Private Methods

        /// <summary>
        /// Returns the first question of the given type, or null when none matches.
        /// </summary>
        static Infrastructure.Entities.QuestionResponse FilterType(List<Infrastructure.Entities.QuestionResponse> data, QuestionResponse.OptionType optionType)
        {
            return data.FirstOrDefault(s => s.Type == optionType);
        }

        FeedbackModel MapToModel(List<Infrastructure.Entities.QuestionResponse> data, QuestionResponse.OptionType reactionType, QuestionResponse.OptionType commentType)
        {
            var reactionUser = FilterType(data, reactionType);
            // The comment question is optional: a missing one leaves AnwserComments null, while a
            // missing reaction question throws on the lines below.
            var anwserComments = FilterType(data, commentType);

            return new FeedbackModel
            {
                AnswerReaction = reactionUser.Text,
                FeedbackId = reactionUser.FeedbackId,
                Reactions = new ObservableCollection<ReactionModel>(reactionUser.Reactions.Select(s => new ReactionModel
                { ImageSource = s.ResourceName, AlternateSource = s.AlternateResource, Value = s.Value })),
                AnwserComments = anwserComments?.Text
            };
        }


        #endregion
    }
}
