using System;
using SQLite;

namespace Jeugdsparen_Common
{
    /// <summary>
    /// A savings goal in one of the four slots (positie 1-4) of a child's safe.
    /// </summary>
    public class Spaardoel : Java.Lang.Object
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; } = -1;
        public int profielId { get; set; }
        public string naam { get; set; }
        public double waarde { get; set; }
        public double ingelegd { get; set; }
        public string foto { get; set; }
        public int positie { get; set; }
        public bool spaardoelBereikt { get; set; }
        public DateTime bereiktOp { get; set; }
    }
}
