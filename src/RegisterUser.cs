using SQLite;

namespace Shared.Sydero
{
    /// <summary>
    /// A user as sent to the server at registration; also a legacy table.
    /// </summary>
    public class RegisterUser
    {
        public string id { get; set; }

        [PrimaryKey]
        public string Email { get; set; }

        public string Name { get; set; }

        public string Number { get; set; }

        public string Password { get; set; }

        public string Token { get; set; }

        /// <summary>
        /// UTC, "dd-MM-yyyy HH:mm:ss".
        /// </summary>
        public string ActiveDate { get; set; }

        public string CountryCode { get; set; }

        public string Domain { get; set; }

        public string Random { get; set; }

        public bool IsActive { get; set; }

        public int Status { get; set; }
    }
}
