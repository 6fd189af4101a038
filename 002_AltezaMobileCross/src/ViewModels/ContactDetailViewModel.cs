using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Providers.Phone;
using Alteza.Mobile.Cross.Resources;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Contact;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Alteza.Mobile.Cross.ViewModels
{
  public class ContactDetailViewModel : ViewModelBase
  {
    private readonly IPhoneExtendService phoneExtendService;
    private readonly ISettings settings;

    private ContactModel contact;

    private ContactModel contactVisible;

    public ContactDetailViewModel(IPhoneExtendService phoneExtendService, ISettings settings)
    {
      this.phoneExtendService = phoneExtendService;
      this.settings = settings;
    }

    public bool CanToActioniOS
    {
      get
      {
        // Both entries of KeyWarning are read by index, so settings must supply at least two.
        // Actions are disabled on the OS matching entry 1, and otherwise for the user whose
        // lower-cased name equals entry 0.
        if (!PhoneService.GetOS().Equals(settings.KeyWarning[1]))
          return (User?.Security.UserName.ToLower() != settings.KeyWarning[0]);
        else
          return false;
      }
    }

    public ContactModel Contact
    {
      get => contact;
      set => SetPropertyValue(ref contact, value);
    }

    public ContactModel ContactVisible
    {
      get => contactVisible;
      set => SetPropertyValue(ref contactVisible, value);
    }

    /// <summary>
    /// Every read builds a new command, so CanExecute is evaluated against the current user and OS
    /// each time the view binds.
    /// </summary>
    public ICommand DialNumberCommand => new RelayCommand<ContactInformationModel>(DialNumber, () => CanToActioniOS);

    public ICommand VisitFacebookCommand => new RelayCommand(VisitFacebook, () => CanToActioniOS);

    public ICommand VisitLinkedinCommand => new RelayCommand(VisitLinkedin, () => CanToActioniOS);

    public ICommand VisitYoutubeCommand => new RelayCommand(VisitYoutube, () => CanToActioniOS);

    public override Task Initialize(object navigationData)
    {
      if (navigationData is ContactModel contact)
      {
        Contact = contact;
        FillContact();
      }

      return Task.CompletedTask;
    }

    private void DialNumber(ContactInformationModel dialNumber)
    {
      AnalyticsSendEvent(Trace.Action, nameof(DialNumber));

      // The type test is case-sensitive and must stay in step with the "Email" filter in
      // FillContact; every other visible entry is treated as a phone number.
      if (dialNumber.Type == "Email")
      {
        PhoneService.SendEmail(AppResources.ResourceManager.GetString("strEmailContact"), "", false, dialNumber.Value);
      }
      else
      {
        phoneExtendService.Dial(dialNumber.Value);
      }
    }

    /// <summary>
    /// Only "phone" and "Email" entries reach ContactVisible. Social links stay in Contact and are
    /// looked up by type when tapped. Both matches are case-sensitive.
    /// </summary>
    private void FillContact()
    {
      Contact.Title = TranslateService.Get("strContactUsLower");

      ContactVisible = new ContactModel
      {
        ContactDetail = new ContactDetailModel
        {
          ContactInformationModels = new ObservableCollection<ContactInformationModel>()
        }
      };

      foreach (var item in Contact.ContactDetail.ContactInformationModels.Where(x => x.Type.Equals("phone")
        || x.Type.Equals("Email")))
      {
        ContactVisible.ContactDetail.ContactInformationModels.Add(item);
      }
    }

    private void VisitFacebook()
    {
      AnalyticsSendEvent(Trace.Action, nameof(VisitFacebook));

      // FirstOrDefault returns null when no entry has this type, so nothing is opened; the
      // same holds for the LinkedIn and YouTube handlers.
      var link = Contact.ContactDetail.ContactInformationModels.FirstOrDefault(x => x.Type == "FacebookUri");
      if (link != null)
        PhoneService.OpenUri(link.Value);
    }

    private void VisitLinkedin()
    {
      AnalyticsSendEvent(Trace.Action, nameof(VisitLinkedin));

      var link = Contact.ContactDetail.ContactInformationModels.FirstOrDefault(x => x.Type == "Linkedin");
      if (link != null)
        PhoneService.OpenUri(link.Value);
    }

    private void VisitYoutube()
    {
      AnalyticsSendEvent(Trace.Action, nameof(VisitYoutube));

      var link = Contact.ContactDetail.ContactInformationModels.FirstOrDefault(x => x.Type == "YoutubeUri");
      if (link != null)
        PhoneService.OpenUri(link.Value);
    }
  }
}
