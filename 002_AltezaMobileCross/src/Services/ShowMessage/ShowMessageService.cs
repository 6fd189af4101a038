using Alteza.Mobile.Infrastructure.Repositories.ShowMessage;
using Alteza.Mobile.Model.Invoice;
using Alteza.Mobile.Model.Login;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.ShowMessage
{
    /// <summary>
    /// Fetches the message of the given type for the signed-in user.
    /// </summary>
    public class ShowMessageService : IShowMessageService
    {
        private readonly IShowMessageRepository showMessageRepository;

        public ShowMessageService(IShowMessageRepository showMessageRepository)
        {
            this.showMessageRepository = showMessageRepository;
        }

        public Task<ShowMessageModel> GetShowMessage(string type, SecurityModel security)
        {
            return showMessageRepository.GetShowMessage(type, security);
        }
    }
}
