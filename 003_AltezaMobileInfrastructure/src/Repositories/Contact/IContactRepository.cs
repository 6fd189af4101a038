using Alteza.Mobile.Model.Contact;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.Contact
{
    /// <summary>
    /// Contact details for a country.
    /// </summary>
    public interface IContactRepository
    {
        Task<ContactDetailModel> GetContactInformation(int countryId);
    }
}
