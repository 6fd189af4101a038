/*
 * Contract for the feedback flow: deciding whether to ask a user, loading the questions, and
 * saving the answered model.
 */
using Alteza.Mobile.Model.Login;
using System.Threading.Tasks;
using Alteza.Mobile.Model.Feedback;
using Alteza.Mobile.Model.Enumerations;

namespace Alteza.Mobile.Cross.Services.Feedback
{
    public interface IFeedbackService
    {
        /// <summary>
        /// The module is optional and defaults to null when it is not passed.
        /// </summary>
        Task<bool> AskUser(SecurityModel security, string userName, Modules? module = null);
        Task<FeedbackModel> GetQuestions(SecurityModel security, Modules? module = null);
        Task<bool> Save(SecurityModel security, FeedbackModel feedbackModel);
    }
}
