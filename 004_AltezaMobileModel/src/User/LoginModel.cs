using System.ComponentModel.DataAnnotations;

namespace Alteza.Mobile.Model.User
{
    /// <summary>
    /// Credentials typed on the sign-in page.
    /// </summary>
    public class LoginModel
    {
        [Required]
        public string UserName { get; set; }
        [Required]
        public string Password { get; set; }
    }
}
