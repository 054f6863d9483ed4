/*
 * Names the three kinds of change made to a stored database row.
 */
namespace Jeugdsparen_Common
{
    public enum DatabaseAction
    {
        Insert,
        Update,
        Delete
    }
}
