namespace nl.velnonix.kidsgeldwijs.savings.adapters
{
    /// <summary>
    /// One coin or note: its value in euro and how many of it there are.
    /// </summary>
    public class Eenheid
    {
        public int aantal { get; set; }
        public double waarde { get; set; }

        public Eenheid(int aantal, double waarde)
        {
            this.aantal = aantal;
            this.waarde = waarde;
        }
    }
}
