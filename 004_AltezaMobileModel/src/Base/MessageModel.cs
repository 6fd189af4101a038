/*
 * Holds the title, description and confirm-button text of a message. Each property is routed
 * through SetPropertyValue of the NotifyPropertyChange base, so assignments go through one place.
 */
namespace Alteza.Mobile.Model.Base
{
    public class MessageModel : NotifyPropertyChange
    {
        #region  Declaration Variables

        private string messageTitle;
        private string messageDescr;
        private string confirmButtonText;

        #endregion

        #region  Properties

        public string MessageTitle
        {
            get { return messageTitle; }
            set { SetPropertyValue(ref messageTitle, value); }
        }
        public string MessageDescr
        {
            get { return messageDescr; }
            set { SetPropertyValue(ref messageDescr, value); }
        }
        public string ConfirmButtonText
        {
            get { return confirmButtonText; }
            set { SetPropertyValue(ref confirmButtonText, value); }
        }



        #endregion
    }
}
