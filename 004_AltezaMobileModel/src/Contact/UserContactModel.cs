/*
 * Models a user's contact for data binding. Name, Phone, Email and IsChecked store their values
 * through SetPropertyValue, the notifying setter of NotifyPropertyChange, so bound views follow
 * their changes.
 */
using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.Contact
{
    /// <summary>
    /// An emergency contact of the user. Id 0 marks a contact not saved yet.
    /// </summary>
    public class UserContactModel : NotifyPropertyChange
    {
        string name;
        string phone;
        string email;
        bool isChecked;

        /// <summary>
        /// Id and Type are plain auto-properties, so changing them after binding raises no
        /// notification.
        /// </summary>
        public int Id { get; set; }
        public string Type { get; set; }

        public string Name
        {
            get { return name; }
            set { SetPropertyValue(ref name, value); }
        }

        public string Phone
        {
            get { return phone; }
            set { SetPropertyValue(ref phone, value); }
        }

        public string Email
        {
            get { return email; }
            set { SetPropertyValue(ref email, value); }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set { SetPropertyValue(ref isChecked, value); }
        }
    }
}
