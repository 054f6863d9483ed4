using System;
using SQLite;

namespace Jeugdsparen_Common
{
    /// <summary>
    /// A message in the inbox of profile profielId; new messages are unread.
    /// </summary>
    public class Bericht
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; } = -1;
        public int profielId { get; set; }
        public string bericht { get; set; }
        public string plaatje { get; set; }
        public DateTime verzondenDatum { get; set; }
        public bool gelezen { get; set; }
    }
}
