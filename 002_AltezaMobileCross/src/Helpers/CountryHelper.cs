/*
 * Builds the country list once, on first use of the class, from a fixed table of names and region
 * codes, and looks entries up by calling code or by exact name.
 */
using System.Collections.Generic;
using System.Linq;
using Alteza.Mobile.Model.CountryPicker;
using PhoneNumbers;

namespace Alteza.Mobile.Cross.Helpers
{
    /// <summary>
    /// The countries offered for a phone number, with the calling code that the phone-number
    /// library gives for each region.
    /// </summary>
    public static class CountryHelper
    {
        private static readonly (string Name, string Region)[] Regions =
        {
            ("Argentina", "AR"), ("Bolivia", "BO"), ("Brasil", "BR"), ("Chile", "CL"), ("Colombia", "CO"),
            ("Costa Rica", "CR"), ("Ecuador", "EC"), ("El Salvador", "SV"), ("España", "ES"),
            ("Estados Unidos", "US"), ("Guatemala", "GT"), ("Honduras", "HN"), ("México", "MX"),
            ("Nicaragua", "NI"), ("Panamá", "PA"), ("Paraguay", "PY"), ("Perú", "PE"),
            ("República Dominicana", "DO"), ("Uruguay", "UY"), ("Venezuela", "VE")
        };

        /// <summary>
        /// FlagUrl is "flag_" plus the lower-case region, so MX gives flag_mx.
        /// </summary>
        public static List<CountryModel> Countries { get; } = Regions.Select(x => new CountryModel
        {
            CountryName = x.Name,
            CountryCode = PhoneNumberUtil.GetInstance().GetCountryCodeForRegion(x.Region),
            FlagUrl = "flag_" + x.Region.ToLowerInvariant()
        }).ToList();

        public static CountryModel GetCountryModelByCode(int countryCode)
        {
            // The first match wins. For a code shared by several regions, such as 1 for both US
            // and DO, this returns Estados Unidos; it returns null when nothing matches.
            return Countries.FirstOrDefault(x => x.CountryCode == countryCode);
        }

        public static CountryModel GetCountryModelByName(string countryName)
        {
            // The compare is exact and case-sensitive, and accents count, so "Mexico" returns
            // null.
            return Countries.FirstOrDefault(x => x.CountryName == countryName);
        }
    }
}
