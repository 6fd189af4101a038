using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Contact holding a list of contact entries.
    /// </summary>
    internal class ContactResponse
    {
        public int Id { get; set; }

        public List<ContactInformationResponse> ContactInformation { get; set; }
    }
}
