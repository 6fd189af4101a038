namespace Alteza.Mobile.Model.Login
{
    /// <summary>
    /// The signed-in user, kept between runs.
    /// </summary>
    public class UserModel
    {
        /// <summary>
        /// The one country outside Latin America that the app serves.
        /// </summary>
        public const int UnitedStatesCountryId = 2;

        public SecurityModel Security { get; set; }
        public PreferencesModel Preferences { get; set; }
        public int CountryId { get; set; }
        public int CustomerId { get; set; }
        public string BusinessName { get; set; }

        /// <summary>
        /// Every country but the United States belongs to the Latam market.
        /// </summary>
        public bool IsLatam => CountryId != UnitedStatesCountryId;
    }
}
