using Alteza.Mobile.Infrastructure.Repositories.Feedback;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Feedback;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.User;
using Alteza.Mobile.Model.Vehicle;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.Feedback
{
    /// <summary>
    /// Interface for the feedback repository
    /// </summary>
    public interface IFeedbackRepository
    {
        /// <summary>
        /// Ask if the user already gave a feedback for the specific module
        /// </summary>
        /// <param name="security">Security for the application</param>
        /// <param name="userName">User name</param>
        /// <param name="module">Module</param>
        /// <returns>True indicates the user has already gave the level of satisfaction</returns>
        Task<bool> AskUser(SecurityModel security, string userName, Modules? module);

        /// <summary>
        /// Get the questions for the feedback
        /// </summary>
        /// <param name="security">Security for the application</param>
        /// <param name="module">Module</param>
        /// <returns>Feedback</returns>
        Task<FeedbackModel> GetQuestions(SecurityModel security, Modules? module);

        /// <summary>
        /// Save the calification of the user
        /// </summary>
        /// <param name="security">Security</param>
        /// <param name="feedbackDto">Feedback</param>
        /// <returns>True or false</returns>
        Task<bool> Save(SecurityModel security, FeedbackDto feedbackDto);
    }
}
