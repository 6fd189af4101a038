namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// A user contact as stored by the service, tied to a customer and a user.
    /// </summary>
    class UserContactResponse
    {
        public int Id { get; set; }
        public string ContactName { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public int CustomerId { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// ContactType is a string whose values are set by the service.
        /// </summary>
        public string ContactType { get; set; }
    }
}
