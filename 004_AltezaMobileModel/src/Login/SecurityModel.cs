using System;
using System.Collections.Generic;

namespace Alteza.Mobile.Model.Login
{
    /// <summary>
    /// Session of the signed-in user: tokens, roles and the time they were issued.
    /// </summary>
    public class SecurityModel
    {
        public string UserName { get; set; }
        public Authorization TokenKeyCloak { get; set; }
        public Authorization TokenNw { get; set; }
        public string TokenJwt { get; set; }
        public List<string> Roles { get; set; }
        public DateTime DateIn { get; set; }
        public bool IsChangeRoles { get; set; }

        /// <summary>
        /// The session token (TokenNw, the one TokenJwt is taken from) lives ExpiresIn seconds from
        /// DateIn, the UTC time it was issued or last refreshed. No token counts as expired.
        /// </summary>
        public bool IsTokenExpired => TokenNw == null || DateIn.AddSeconds(TokenNw.ExpiresIn) <= DateTime.UtcNow;
    }
}
