namespace LS.Models
{
    /// <summary>A message shown once after login (User.LoginPopup).</summary>
    public class LoginPopup
    {
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
