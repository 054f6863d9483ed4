using System;
using SQLite;

namespace Jeugdsparen_Common
{
    /// <summary>
    /// A chore that a child does for metWie; _voorHoeveel is the reward as text ("#,##0.00").
    /// </summary>
    public class Karwei : Java.Lang.Object
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; } = -1;
        public int profielId { get; set; }
        public string wat { get; set; }
        public string metWie { get; set; }
        public string _voorHoeveel { get; set; }
        public string foto { get; set; }
        public string naam { get; set; }
        public string eigenHandtekening { get; set; }
        public string metWieHandtekening { get; set; }
        public bool ondertekend { get; set; }
        public bool karweiBereikt { get; set; }
        public DateTime bereiktOp { get; set; }
    }
}
