/*
 * Contract fetching a message model for a given type string and security model.
 */
using Alteza.Mobile.Model.Invoice;
using Alteza.Mobile.Model.Login;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.ShowMessage
{
    public interface IShowMessageService
    {
        Task<ShowMessageModel> GetShowMessage(string type, SecurityModel security);
    }
}
