/*
 * Contract returning the contact model for a numeric country id, asynchronously.
 */
using Alteza.Mobile.Model.Contact;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Contact
{
    public interface IContactService
    {
        Task<ContactModel> GetContactAsync(int countryId);
    }
}
