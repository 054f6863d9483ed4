/*
 * Defines one callback, VaultAdded, which receives the Profiel for a vault that was added.
 */
using Jeugdsparen_Common;

namespace nl.velnonix.kidsgeldwijs.login.interfaces
{
    public interface VaultCallback
    {
        void VaultAdded(Profiel p);
    }
}
