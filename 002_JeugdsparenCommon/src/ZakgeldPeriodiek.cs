using System;
using SQLite;

namespace Jeugdsparen_Common
{
    /// <summary>
    /// Weekly pocket money of a child: waarde on weekdag (a System.DayOfWeek number), from
    /// invoerDatum on; laatsteDatum is the last week paid, default when none was paid yet.
    /// </summary>
    public class ZakgeldPeriodiek
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; } = -1;
        public int profielId { get; set; }
        public int weekdag { get; set; }
        public double waarde { get; set; }
        public DateTime laatsteDatum { get; set; }
        public DateTime invoerDatum { get; set; }

        public ZakgeldPeriodiek()
        {
        }

        public ZakgeldPeriodiek(int profielId)
        {
            this.profielId = profielId;
            invoerDatum = DateTime.Today;
        }
    }
}
