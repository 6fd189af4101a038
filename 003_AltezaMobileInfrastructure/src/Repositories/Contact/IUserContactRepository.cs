using Alteza.Mobile.Model.Contact;
using Alteza.Mobile.Model.Login;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.Contact
{
    /// <summary>
    /// Operations on a user's contacts, each scoped to the given user.
    /// </summary>
    public interface IUserContactRepository
    {
        /// <summary>
        /// Gets all the <see cref="UserContactModel"/> associated with the <see cref="UserModel"/> parameter
        /// </summary>
        /// <param name="user">User object</param>
        /// <returns> <see cref="UserContactModel"/> </returns>
        Task<List<UserContactModel>> GetContacts (UserModel user);

        /// <summary>
        /// Send to create a new <see cref="UserContactModel"/> to the API
        /// </summary>
        /// <param name="contact">User contact object</param>
        /// <param name="user">User object</param>
        /// <returns> <see cref="bool"/> The result of the operation to create the new contact </returns>
        Task<bool> CreateContact (UserContactModel contact, UserModel user);

        /// <summary>
        /// Send to update a new <see cref="UserContactModel"/> to the API
        /// </summary>
        /// <param name="contact">User contact object</param>
        /// <param name="user">User object</param>
        /// <returns> <see cref="bool"/> The result from update operation </returns>
        Task<bool> UpdateContact (UserContactModel contact, UserModel user);

        /// <summary>
        /// Send to delete a <see cref="UserContactModel"/> to the API
        /// </summary>
        /// <param name="id">User contact id</param>
        /// <param name="user">User object</param>
        /// <returns> <see cref="bool"/> The result from the delete operation </returns>
        Task<bool> DeleteContact (int id, UserModel user);

        /// <summary>
        /// Gets all the <see cref="List<UserContactModel.IsEmergencyContact"/> 
        /// with a priority different to null that are associated with the 
        /// <see cref="UserModel"/> parameter
        /// </summary>
        /// <param name="user">User object</param>
        /// <returns> <see cref="List{UserContactModel}"/> </returns>
        Task<List<UserContactModel>> GetEmergencyContacts(UserModel user);
    }
}
