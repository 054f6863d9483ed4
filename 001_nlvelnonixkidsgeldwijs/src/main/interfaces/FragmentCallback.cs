namespace nl.velnonix.kidsgeldwijs.main.interfaces
{
    /// <summary>
    /// Callback that a GeneralFragment can be given by its host.
    /// </summary>
    public interface FragmentCallback
    {
    }
}
