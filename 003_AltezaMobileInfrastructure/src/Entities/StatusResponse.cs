using System;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Payment status; the property names are lower case.
    /// </summary>
    class StatusResponse
    {
        public DateTime date { get; set; }
        public string message { get; set; }
        public string reason { get; set; }
        public string status { get; set; }
    }
}
