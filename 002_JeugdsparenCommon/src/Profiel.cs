/*
 * A child's or parent's profile as a sqlite-net row. It holds the name, PIN, role and hint flags,
 * photo and birth date, the total value of the safe, and a count for each of ten denominations
 * from 5 cents to 50 euro. Deriving from Java.Lang.Object lets an instance be handed to Android
 * APIs that take Java objects.
 */
using System;
using SQLite;

namespace Jeugdsparen_Common
{
    /// <summary>
    /// A safe of a child or a parent. Id is -1 until the row is stored.
    /// </summary>
    public class Profiel : Java.Lang.Object
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; } = -1;
        public string naam { get; set; }
        public string pin { get; set; }
        public bool ouder { get; set; }
        public bool kind { get; set; }
        public bool hints { get; set; }
        public string foto { get; set; }
        public DateTime geboorteDatum { get; set; }
        /// <summary>
        /// The total is a column of its own, and this class does not sum the denomination counts
        /// below into it.
        /// </summary>
        public double spaarpotTotaleWaarde { get; set; }
        public int aantal5cent { get; set; }
        public int aantal10cent { get; set; }
        public int aantal20cent { get; set; }
        public int aantal50cent { get; set; }
        public int aantal1euro { get; set; }
        public int aantal2euro { get; set; }
        public int aantal5euro { get; set; }
        public int aantal10euro { get; set; }
        public int aantal20euro { get; set; }
        public int aantal50euro { get; set; }
    }
}
