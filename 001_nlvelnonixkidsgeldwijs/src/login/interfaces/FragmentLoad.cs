/*
 * Defines a single callback reporting that a fragment has loaded, with an integer duration.
 */
namespace nl.velnonix.kidsgeldwijs.login.interfaces
{
    public interface FragmentLoad
    {
        void FragmentLoaded(int duration);
    }
}
