using System;

namespace Alteza.Mobile.Infrastructure.Entities
{
    public class AlarmDetailStatusResponse
    {
        public string Comment { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// Nullable, so a status that was never modified carries no date.
        /// </summary>
        public DateTime? LastModified { get; set; }

        public int Status { get; set; }
    }
}
