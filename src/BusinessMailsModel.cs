using SQLite;

namespace Shared.Sydero
{
    public class BusinessMailsModel
    {
        [PrimaryKey]
        public string Uuid { get; set; }
    }
}
