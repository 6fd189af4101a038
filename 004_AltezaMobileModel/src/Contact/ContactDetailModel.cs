using System.Collections.ObjectModel;

namespace Alteza.Mobile.Model.Contact
{
    /// <summary>
    /// The ways to reach a contact.
    /// </summary>
    public class ContactDetailModel
    {
        public ObservableCollection<ContactInformationModel> ContactInformationModels { get; set; }
    }
}
