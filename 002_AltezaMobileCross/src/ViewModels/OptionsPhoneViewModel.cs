using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Services.Contact;
using Alteza.Mobile.Model.Contact;
using System.Linq;
using System.Windows.Input;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    /// Call and WhatsApp options for the support centre of the user's country.
    /// </summary>
    public class OptionsPhoneViewModel : ViewModelBase
    {
        #region private variables
        readonly IContactService contactService;
        private string callTitle;
        private ContactInformationModel contactInformation;
        private ContactModel contactModel;
        private ContactInformationModel contactWhatsapp;
        private bool whatsappVisible;

        #endregion

        #region Properties
        public string CallTitle { get { return callTitle; } set { SetPropertyValue(ref callTitle, value); } }
        public ContactInformationModel ContactInformation { get { return contactInformation; } set { SetPropertyValue(ref contactInformation, value); } }
        public ContactModel ContactModel { get { return contactModel; } set { SetPropertyValue(ref contactModel, value); } }
        public ContactInformationModel ContactWhatsapp { get { return contactWhatsapp; } set { SetPropertyValue(ref contactWhatsapp, value); } }
        public int CountryId { get; set; }
        public ICommand UseCallCentralCommand => new Command.RelayCommand(UseCallCentral);
        public ICommand WhatsAppCentralCommand => new Command.RelayCommand(WhatsAppCentral);
        public bool WhatsappVisible { get { return whatsappVisible; } set { SetPropertyValue(ref whatsappVisible, value); } }
        #endregion

        public OptionsPhoneViewModel(IContactService contactService)
        {
            this.contactService = contactService;
            // Blocks on the service call inside the constructor, so building this view model waits
            // until the contact data returns.
            ContactModel = contactService.GetContactAsync(User.CountryId).Result;
            if (ContactModel != null && ContactModel.ContactDetail != null && ContactModel.ContactDetail
                .ContactInformationModels != null)
            {
                // The match is exact and case-sensitive. If no entry is typed "whatsapp", the
                // WhatsApp option stays hidden.
                ContactWhatsapp = ContactModel.ContactDetail.ContactInformationModels.FirstOrDefault(x => x.Type.Equals("whatsapp"));
                // The number to call is the first entry marked Default. Without one, CallTitle
                // stays unset and calling does nothing.
                ContactInformation = ContactModel.ContactDetail.ContactInformationModels.FirstOrDefault(x => x.Default == true);
                if(ContactInformation != null)
                {
                    CallTitle = TranslateService.Get("strUseCallPhone") + " " + TranslateService.Get(ContactInformation.Name);
                }
                if (ContactWhatsapp != null)
                {
                    WhatsappVisible = true;
                }
            }
            else
            {
                WhatsappVisible = false;
            }
        }

        private void UseCallCentral()
        {
            AnalyticsSendEvent(Trace.ButtonTapEvent, nameof(UseCallCentral));
            if (ContactModel != null && ContactInformation != null)
            {
                // Trims the stored number before dialling.
                PhoneService.Dial(ContactInformation.Value.Trim());
            }
        }
        private void WhatsAppCentral()
        {
            AnalyticsSendEvent(Trace.ButtonTapEvent, "Whatsapp");
            if (ContactModel != null && ContactModel.ContactDetail.ContactInformationModels != null)
            {
                if (ContactModel.ContactDetail.ContactInformationModels.Count(x => x.Type.Equals("whatsapp")) > 0)
                {
                    // The wa.me link is built from ContactWhatsapp's value as it is stored.
                    PhoneService.OpenUri("https://wa.me/" + ContactWhatsapp.Value);
                }
            }
        }
    }
}
