using System;
using System.Threading.Tasks;
using Flurl;
using Newtonsoft.Json;
using PhoneNumbers;
using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Mappers;
using Alteza.Mobile.Model.Configuration;
using Nuget = Microsoft.AppCenter;
using Model = Alteza.Mobile.Model.Vehicle;
using Alteza.Mobile.Model.Contact;
using Alteza.Mobile.Model.Login;
using Application = Xamarin.Forms.Application;

namespace Alteza.Mobile.Infrastructure.Repositories.Contact
{
    /// <summary>
    /// Reads the contact details published for a country by the country manager service.
    /// </summary>
    public class ContactRepository : IContactRepository
    {
        private readonly string urlApp;

        public ContactRepository(ISettings settings)
        {
            urlApp = HttpService.UrlServiceFormatter(settings.Services.CountryManager);
        }

        public Task<ContactDetailModel> GetContactInformation(int countryId)
        {
            // Eight seconds bounds the lookup; a timeout surfaces as the rethrown exception below.
            var timeSpan = TimeSpan.FromSeconds(8);

            var result = HttpService
                .Get<ContactResponse>($"{urlApp}/contact/{countryId}",
                    timeSpan).Result;

            if (result.IsException) throw result.Exception;

            // The call blocks on .Result, so the task returned is already complete.
            return Task.FromResult(MapperContact.MapToEntity(result.Data));
        }
    }
}
