/*
 * Defines a single Dispose callback that takes a name string; it does not inherit IDisposable and
 * has a different signature.
 */
namespace nl.velnonix.kidsgeldwijs.savings.interfaces
{
    public interface DisposeFragmentCallback
    {
        void Dispose(string name);
    }
}
