using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Flurl;
using PhoneNumbers;
using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Mappers;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Contact;
using Alteza.Mobile.Model.Login;
using System.Globalization;

namespace Alteza.Mobile.Infrastructure.Repositories.Contact
{
    /// <summary>
    /// Manages a user's contacts and returns emergency contacts whose number resolves to a mobile
    /// number in E.164 form.
    /// </summary>
    public class UserContactRepository : IUserContactRepository
    {
        private readonly string urlContacts;

        public UserContactRepository(ISettings settings)
        {
            urlContacts = HttpService.UrlServiceFormatter(settings.Services.UserMonolith);
        }

        /// <summary>
        /// Get all contacts by user with direct calls
        /// </summary>
        public Task<List<UserContactModel>> GetContacts(UserModel user)
        {
            var timeSpan = TimeSpan.FromSeconds(8);
            // A null customer id removes the query parameter instead of sending it empty.
            var url = (urlContacts + "/v2/oauth/Contact")
                    .SetQueryParam("customerId", user.CustomerId,
                        Flurl.NullValueHandling.Remove);

            var headers = new Dictionary<string, string>();

            // Without a token the request goes out with no Authorization header at all.
            if (user.Security.TokenKeyCloak.Token != null)
                headers.Add("Authorization", "bearer " + user.Security.TokenKeyCloak.Token);


            var result = HttpService
                .Get<List<UserContactResponse>>(url, headers, timeSpan).Result;

            if (result.IsException) throw result.Exception;

            return Task.FromResult(MapperUserContact.MapToEntityList(result.Data));
        }

        /// <summary>
        /// Create User Contact
        /// </summary>
        public Task<bool> CreateContact(UserContactModel contact, UserModel user)
        {

            // Creation is given twelve seconds, four more than the other contact calls.
            var timeSpan = TimeSpan.FromSeconds(12);
            var url = urlContacts + $"/v2/oauth/Contact/";
            var userContactRequest = MapperUserContact.MapToResponse(contact, user);

            var headers = new Dictionary<string, string>();

            if (user.Security.TokenKeyCloak.Token != null)
                headers.Add("Authorization", "bearer " + user.Security.TokenKeyCloak.Token);

            var result = HttpService
                .Post(url, userContactRequest, headers, timeSpan).Result;

            if (result.IsException) throw result.Exception;

            return Task.FromResult(result.Data);
        }

        /// <summary>
        /// Update User Contact
        /// </summary>
        public Task<bool> UpdateContact(UserContactModel contact, UserModel user)
        {
            var timeSpan = TimeSpan.FromSeconds(8);
            var url = urlContacts + $"/v2/oauth/Contact/";
            var userContactRequest = MapperUserContact.MapToResponse(contact, user);

            var headers = new Dictionary<string, string>();

            if (user.Security.TokenKeyCloak.Token != null)
                headers.Add("Authorization", "bearer " + user.Security.TokenKeyCloak.Token);

            var result = HttpService
                .Put(url, userContactRequest, headers, timeSpan).Result;

            if (result.IsException) throw result.Exception;

            return Task.FromResult(result.Data);
        }

        /// <summary>
        /// Delete User Contact
        /// </summary>
        public Task<bool> DeleteContact(int id, UserModel user)
        {
            var timeSpan = TimeSpan.FromSeconds(8);
            var url = $"{urlContacts}/v2/oauth/Contact/{id}";
            var headers = new Dictionary<string, string>();

            if (user.Security.TokenKeyCloak.Token != null)
                headers.Add("Authorization", "bearer " + user.Security.TokenKeyCloak.Token);

            var restHttpResponse = HttpService.Delete(url, headers, timeSpan).Result;

            if (restHttpResponse.IsException) throw restHttpResponse.Exception;

            return Task.FromResult(restHttpResponse.Data);
        }

        /// <summary>
        /// Get all Emergency contacts by user
        /// </summary>
        public Task<List<UserContactModel>> GetEmergencyContacts(UserModel user)
        {
            var timeSpan = TimeSpan.FromSeconds(8);
            var url = $"{urlContacts}/v2/oauth/Contact/emergency/{user.CustomerId}";
            var headers = new Dictionary<string, string>();
            if (user.Security.TokenKeyCloak.Token != null)
                headers.Add("Authorization", "bearer " + user.Security.TokenKeyCloak.Token);
            
            var result = HttpService.Get<List<UserEmergencyContactResponse>>(url, headers, timeSpan).Result;

            if (result.IsException) throw result.Exception;

             //Create list of all countries
            var allCountries = GetCountriesByIso3166();

            //Variable to save current country
            RegionInfo tempCurrentCountry = null;


            // Each contact is resolved against a country so its numbers can be parsed in that
            // region.
            foreach (var userEmergencyContact in result.Data)
            {
                //Check if current country exist in list of all countries;
                var country = allCountries.FirstOrDefault(x => x.DisplayName.Equals(userEmergencyContact.CountryName));

                //if country doesn't exist, get current country
                if (country == null)
                    country = tempCurrentCountry;

                //if country exist or current country exist, then get cellphone number in E164
                if (country != null)
                {

                    //save current country 
                    tempCurrentCountry = country;
                    // A contact whose country name didn't match inherits the last country that
                    // did, so order in the response matters; before any match there is none to
                    // inherit, and the contact is blanked.
                    userEmergencyContact.CountryName = country.DisplayName;

                    //get cellphone number from phone1
                    userEmergencyContact.Phone1 =
                        GetCellPhoneNumber(userEmergencyContact.Phone1, country.TwoLetterISORegionName);

                    //if phone1 doesn't have a valid cellphone, then get cellphone number from phone2
                    if (string.IsNullOrEmpty(userEmergencyContact.Phone1) &&
                        !string.IsNullOrEmpty(userEmergencyContact.Phone2))
                        userEmergencyContact.Phone1 =
                            GetCellPhoneNumber(userEmergencyContact.Phone2, country.TwoLetterISORegionName);

                    //if phone2 doesn't have a valid cellphone, then get cellphone number from phone3
                    if (string.IsNullOrEmpty(userEmergencyContact.Phone1) &&
                        !string.IsNullOrEmpty(userEmergencyContact.Phone3))
                        userEmergencyContact.Phone1 =
                            GetCellPhoneNumber(userEmergencyContact.Phone3, country.TwoLetterISORegionName);
                }
                else
                {
                    // An empty Phone1 marks the contact for removal below.
                    userEmergencyContact.Phone1 = string.Empty;
                }
            }

            // Only contacts left with a mobile number in Phone1 survive; Phone2 and Phone3 are
            // just fallbacks for it.
            result.Data.RemoveAll(x => string.IsNullOrEmpty(x.Phone1));
            // Distinct uses the response type's own equality, so duplicates drop only if that type
            // defines it.
            result.Data = result.Data.Distinct().ToList();

            return Task.FromResult(MapperUserContact.MapToEntityList(result.Data));
        }

        /// <summary>
        /// Convert phoneNumber to E164 format
        /// </summary>
        private string GetCellPhoneNumber(string cellphone, string country)
        {
            // Returns an empty string for any number that fails to parse, isn't valid for the
            // region or isn't a mobile.
            var phone = string.Empty;

            try
            {
                cellphone = RemoveSpecialCharacters(cellphone);
                PhoneNumberUtil phoneNumberUtil = PhoneNumberUtil.GetInstance();
                // The region code is the two-letter ISO code and supplies the default country
                // calling code when the number has no "+" prefix.
                var number = phoneNumberUtil.ParseAndKeepRawInput(cellphone, country);
                var isPossibleNumber = phoneNumberUtil.IsValidNumber(number);
                var isValidNumber = phoneNumberUtil.IsValidNumberForRegion(number, country);

                if (isPossibleNumber && isValidNumber)
                {
                    var result = phoneNumberUtil.GetNumberType(number);

                    // Only MOBILE is accepted; FIXED_LINE_OR_MOBILE and other types give an empty
                    // result.
                    if (!string.IsNullOrEmpty(result.ToString()))
                        if (result.ToString() == "MOBILE")
                            phone = phoneNumberUtil.Format(number, PhoneNumberFormat.E164);
                }
            }
            catch (Exception e)
            {
                // Parse errors are logged and swallowed so one bad number can't stop the whole
                // list.
                Console.WriteLine(e.Message);
            }

            return phone;
        }

        /// <summary>
        /// Get a list of all countries
        /// </summary>
        private List<RegionInfo> GetCountriesByIso3166()
        {
            var allCountries = new List<RegionInfo>();

            // Several cultures share a region, so regions are deduplicated by name and sorted by
            // English name.
            var getCultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
            foreach(var getCulture in getCultures)
            {
                RegionInfo region = new RegionInfo(getCulture.Name);
                if (allCountries.All(p => p.Name != region.Name))
                    allCountries.Add(region);
            }

            return allCountries.OrderBy(p => p.EnglishName).ToList();

        }

        /// <summary>
        /// Remove all special characters that a cellphone may have
        /// </summary>
        private string RemoveSpecialCharacters(string text)
        {
            // Strips letters and punctuation but keeps digits, spaces, "+" and "-", so a leading
            // "+" still marks an international number for the parser.
            var regexItem = new Regex("[:!@#$%^&*()}{|\":?><\\[\\]\\;'/.,~a-zA-Z]");
            text = regexItem.Replace(text, "");

            return text;
        }
    }
}
