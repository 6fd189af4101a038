using System;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Entity to save the emergency contact
    /// </summary>
    public class UserEmergencyContactResponse : IEquatable<UserEmergencyContactResponse>
    {
        /// <summary>
        /// Name for the emergency contact
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Email for the emergency contact
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Phone for the emergency contact
        /// </summary>
        public string Phone1 { get; set; }

        /// <summary>
        /// Phone for the emergency contact
        /// </summary>
        public string Phone2 { get; set; }

        /// <summary>
        /// Phone for the emergency contact
        /// </summary>
        public string Phone3 { get; set; }

        /// <summary>
        /// Priority of the emergency
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// Country of the emergency contact
        /// </summary>
        public int CountryId { get; set; }

        /// <summary>
        /// Country name for the emergency contact
        /// </summary>
        public string CountryName { get; set; }

        #region Methods

        /// <summary>
        /// Shows if is equal to another emergency contact object.
        /// </summary>
        /// <param name="other">Other Emergency Contect</param>
        /// <returns>True if is equal or false if is different</returns>
        public bool Equals(UserEmergencyContactResponse other)
        {
            // A null argument is never equal to this contact.
            if (other == null)
            {
                return false;
            }

            // The same instance is equal to itself, so the phone comparison is skipped.
            if (this == other)
            {
                return true;
            }

            // Equality looks only at Phone1, so two contacts with the same first phone count as
            // duplicates even if their names differ.
            return string.Equals(Phone1, other.Phone1);
        }

        /// <summary>
        /// Get the hash code
        /// </summary>
        /// <returns>Hash Code</returns>
        public override int GetHashCode()
        {
            // The hash uses Phone1 so that it stays consistent with Equals, which keeps sets and
            // dictionary lookups right.
            return Phone1 == null ? 0 : Phone1.GetHashCode();
        }

        #endregion
    }
}
