/*
 * Asynchronous create, read, update and delete contract for a user's contacts; each call carries
 * the user model, and the writes report success as a bool.
 */
using Alteza.Mobile.Model.Contact;
using Alteza.Mobile.Model.Login;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Contact
{
    public interface IUserContactService
    {
        Task<List<UserContactModel>> GetContactsAsync(UserModel user);
        Task<bool> CreateContactsAsync(UserContactModel contact, UserModel user);
        Task<bool> UpdateContactsAsync(UserContactModel contact, UserModel user);
        Task<bool> DeleteContactsAsync(UserContactModel contact, UserModel user);
        /// <summary>
        /// Returns a separate list of emergency contacts.
        /// </summary>
        Task<List<UserContactModel>> GetEmergencyContactsAsync(UserModel user);
    }
}
