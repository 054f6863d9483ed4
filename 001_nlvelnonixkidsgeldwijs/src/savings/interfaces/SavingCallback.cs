/*
 * Defines callbacks for savings screens: a general change notice, adding and deleting a fragment,
 * reaching a Spaardoel with a double amount, and editing or buying a goal, plus a popup string.
 */
using Android.App;
using Jeugdsparen_Common;

namespace nl.velnonix.kidsgeldwijs.savings.interfaces
{
    public interface SavingCallback
    {
        void SavingsChanged();
        void SavingDeleted(Fragment f);
        void SavingAdded(Fragment f);
        void SaveGoalReached(Spaardoel s, double wisselgeld);
        void SaveGoalPopup(string s);
        void EditSpaardoel(Spaardoel s);

        void SaveGoalBought(Spaardoel s);
    }
}
