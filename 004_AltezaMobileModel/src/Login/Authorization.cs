namespace Alteza.Mobile.Model.Login
{
    /// <summary>
    /// A token with its refresh token and lifetimes in seconds.
    /// </summary>
    public class Authorization
    {
        public string Token { get; set; }
        public string RefreshToken { get; set; }
        public int ExpiresIn { get; set; }
        public int RefreshExpiresIn { get; set; }
    }
}
