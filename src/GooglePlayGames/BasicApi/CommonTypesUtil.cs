/*
 * Treats only positive ResponseStatus values as success.
 */
namespace GooglePlayGames.BasicApi
{
    public class CommonTypesUtil
    {
        public static bool StatusIsSuccess(ResponseStatus status)
        {
            // Zero and negative statuses both count as failure.
            return (int)status > 0;
        }
    }
}
