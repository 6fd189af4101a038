using System.Threading.Tasks;
using Alteza.Mobile.Model.Invoice;
using Alteza.Mobile.Model.Login;

namespace Alteza.Mobile.Infrastructure.Repositories.ShowMessage
{
    public interface IShowMessageRepository
    {
        /// <summary>
        /// The type string chooses which message is fetched.
        /// </summary>
        Task<ShowMessageModel> GetShowMessage(string type, SecurityModel security);
    }
}
