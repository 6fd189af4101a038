using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.Contact
{
    /// <summary>
    /// A support contact of a country, with a title and picture for the contact list.
    /// </summary>
    public class ContactModel : NotifyPropertyChange
    {
        string title;
        public string Title
        {
            get { return title; }
            set { SetPropertyValue(ref title, value); }
        }

        public string Image { get; set; }
        public ContactDetailModel ContactDetail { get; set; }
    }
}
