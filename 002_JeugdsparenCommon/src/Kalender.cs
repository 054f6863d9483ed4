/*
 * A sqlite-net calendar row that belongs to the profile profielId.
 */
using SQLite;

namespace Jeugdsparen_Common
{
    public class Kalender
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; } = -1;
        public int profielId { get; set; }
    }
}
