using System.Collections.ObjectModel;
using System.Linq;
using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Model.Contact;


namespace Alteza.Mobile.Infrastructure.Mappers
{
	internal class MapperContact
	{
		public static ContactDetailModel MapToEntity(ContactResponse model)
		{
			var contactInformationList = new ContactDetailModel();

			// A null reply or an empty ContactInformation list leaves ContactInformationModels
			// unset rather than empty; ContactInformation itself must not be null.
			if (model != null && model.ContactInformation.Any())
			{
				contactInformationList.ContactInformationModels = new ObservableCollection<ContactInformationModel>();
				foreach (var contact in model.ContactInformation)
				{
					contactInformationList.ContactInformationModels.Add(MapToEntity(contact));
				}
			}

			return contactInformationList;
		}

		public static ContactInformationModel MapToEntity(ContactInformationResponse model)
			=> new ContactInformationModel
			{
				IsEmail = model.Type == "Email",
				Name = model.Name,
				Type = model.Type,
				Value = model.Value,
				Default = model.Default
			};

	}
}
