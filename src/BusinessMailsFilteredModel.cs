using SQLite;

namespace Shared.Sydero
{
    public class BusinessMailsFilteredModel
    {
        [PrimaryKey]
        public string Uuid { get; set; }
    }
}
