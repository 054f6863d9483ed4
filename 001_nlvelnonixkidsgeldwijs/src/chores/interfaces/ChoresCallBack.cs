/*
 * Defines the callbacks a chores screen can call: show the unfinished or finished chore list,
 * remove a Karwei, and pass new pocket-money text.
 */
using Jeugdsparen_Common;

namespace nl.velnonix.kidsgeldwijs.chores.interfaces
{
    public interface ChoresCallBack
    {

        void unfinishedChoreList();
        void removeChore(Karwei karwei);
        void finishedChoreList();
        void updatePockeyMoney(string text);
    }
}
