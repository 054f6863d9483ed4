using SQLite;

namespace Jeugdsparen_Common
{
    /// <summary>
    /// Records that the hint popup popupLabel was shown to profile profielId.
    /// </summary>
    public class PopupShown
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; } = -1;
        public string popupLabel { get; set; }
        public int profielId { get; set; }

        public PopupShown()
        {
        }

        public PopupShown(string popupLabel, int profielId)
        {
            this.popupLabel = popupLabel;
            this.profielId = profielId;
        }
    }
}
