using System;
using SQLite;

namespace Jeugdsparen_Common
{
    /// <summary>
    /// A deposit ("bij") or withdrawal ("af"), or the start or stop of the weekly pocket money.
    /// waarde is always positive.
    /// </summary>
    public class Transactie : Java.Lang.Object
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; } = -1;
        public int profielId { get; set; }
        public string bijaf { get; set; }
        public string naam { get; set; }
        public double waarde { get; set; }
        public DateTime bereiktOp { get; set; }
    }
}
