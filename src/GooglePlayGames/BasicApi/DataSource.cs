/*
 * Picks between reading cache-or-network (0) and reading the network only (1).
 */
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly
    }
}
