namespace Shared.Sydero
{
    /// <summary>
    /// A registration request for the backend.
    /// </summary>
    public class UserReg
    {
        public string Domain { get; set; }

        public string Language { get; set; }

        public string PostOffice { get; set; }

        public RegisterUser User { get; set; }
    }
}
