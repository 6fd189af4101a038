using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Services.Contact;
using Alteza.Mobile.Model.Configuration;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Alteza.Mobile.Model.Contact;

namespace Alteza.Mobile.Cross.ViewModels
{
  public class ContactViewModel : ViewModelBase
  {
    private readonly ISettings Settings;
    private readonly IContactService contactService;
    private ObservableCollection<ContactModel> contacts;

    public ContactViewModel(ISettings settings, IContactService contactService)
    {
      Settings = settings;
      this.contactService = contactService;
    }

    public bool CanVisitWeb
    {
      get
      {
        // This is the same OS and user gate as ContactDetailViewModel.CanToActioniOS and reads the
        // same two KeyWarning entries.
        if (!PhoneService.GetOS().Equals(Settings.KeyWarning[1]))
          return (User?.Security.UserName.ToLower() != Settings.KeyWarning[0]);
        else
          return false;
      }
    }

    public ObservableCollection<ContactModel> Contacts
    {
      get => contacts;
      set => SetPropertyValue(ref contacts, value);
    }

    /// <summary>
    /// Selecting a contact passes that ContactModel as navigation data, and
    /// ContactDetailViewModel.Initialize only accepts that type.
    /// </summary>
    public ICommand SelectContactCommand => new RelayCommandAsync<ContactModel>(SelectContact);

    public ICommand VisitWebCommand => new RelayCommand(VisitWeb, () => CanVisitWeb);

    /// <summary>
    /// The list holds the contact channels of the user's country.
    /// </summary>
    public override async Task Initialize(object navigationData)
    {
      Contacts = new ObservableCollection<ContactModel> { await contactService.GetContactAsync(User.CountryId) };
    }

    private async Task SelectContact(ContactModel contactModel)
    {
      AnalyticsSendEvent(Trace.InformationTrace, nameof(SelectContact));
      await NavigationService.NavigateTo<ContactDetailViewModel>(contactModel);
    }

    private void VisitWeb() => PhoneService.OpenUri(Settings.Services.Alteza);
  }
}
