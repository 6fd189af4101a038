using Alteza.Mobile.Infrastructure.Repositories.Contact;
using Alteza.Mobile.Model.Contact;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Contact
{
    /// <summary>
    /// Caches the contact details of the first successful call for this instance. Later calls
    /// return them even when a different countryId is given.
    /// </summary>
    public class ContactService : IContactService
    {
        private readonly IContactRepository ContactRepository;
        private ContactModel contactModel;

        public ContactService(IContactRepository contactRepository)
        {
            ContactRepository = contactRepository;
            contactModel = new ContactModel();
        }

        public async Task<ContactModel> GetContactAsync(int countryId)
        {
            // A null repository result leaves ContactDetail null, so the next call asks the
            // repository again.
            if (contactModel.ContactDetail == null)
            {
                try
                {
                    var response = await ContactRepository.GetContactInformation(countryId);
                    contactModel.ContactDetail = response;
                    return contactModel;
                }
                catch
                {
                    // A failure returns a new empty model and leaves the cache untouched, so the
                    // next call retries.
                    return new ContactModel();
                }
            }

            return contactModel;
        }
    }

    /// <summary>
    /// Every operation turns an exception into false or an empty list, so callers cannot tell a
    /// failure apart from a negative result.
    /// </summary>
    public class UserContactService : IUserContactService
    {
        private readonly IUserContactRepository UserContactRepository;

        public UserContactService(IUserContactRepository userContactRepository)
        {
            UserContactRepository = userContactRepository;
        }

        public async Task<bool> CreateContactsAsync(UserContactModel contact, Model.Login.UserModel user)
        {
            try
            {
                return await UserContactRepository.CreateContact(contact, user);
            }
            catch
            {
                return await Task.FromResult(false);
            }
        }

        public async Task<bool> DeleteContactsAsync(UserContactModel contact, Model.Login.UserModel user)
        {
            try
            {
                // Deletion is by Id only. A null contact throws inside the try and returns false.
                return await UserContactRepository.DeleteContact(contact.Id, user);
            }
            catch
            {
                return await Task.FromResult(false);
            }
        }

        public async Task<List<UserContactModel>> GetContactsAsync(Model.Login.UserModel user)
        {
            List<UserContactModel> userContacts = new List<UserContactModel>();

            try
            {
                userContacts = await UserContactRepository.GetContacts(user);
                return userContacts;
            }
            catch
            {
                // On failure the list returned is the empty one created before the call, never
                // null.
                return await Task.FromResult(userContacts);
            }
        }

        public async Task<bool> UpdateContactsAsync(UserContactModel contact, Model.Login.UserModel user)
        {
            try
            {
                return await UserContactRepository.UpdateContact(contact, user);
            }
            catch
            {
                return await Task.FromResult(false);
            }
        }

        public async Task<List<UserContactModel>> GetEmergencyContactsAsync(Model.Login.UserModel user)
        {
            List<UserContactModel> userContacts = new List<UserContactModel>();

            try
            {
                userContacts = await UserContactRepository.GetEmergencyContacts(user);
                return userContacts;
            }
            catch
            {
                return await Task.FromResult(userContacts);
            }
        }
    }
}
