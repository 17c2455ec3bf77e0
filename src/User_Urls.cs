namespace Shared.Sydero
{
    /// <summary>
    /// The backend addresses for one user (AppConfig.Get_User_Urls).
    /// </summary>
    public class User_Urls
    {
        public string Register { get; set; }

        public string UpdatePin { get; set; }

        public string UpdateName { get; set; }

        public string Businesses { get; set; }

        public string Links { get; set; }
    }
}
