namespace GooglePlayGames.BasicApi {
    /// <summary>
    /// Specifies where loaded data is to be read from.
    /// </summary>
    public enum DataSource {
        /// <summary>
        /// Load from cache or network.
        /// </summary>
        ReadCacheOrNetwork = 0,
        /// <summary>
        /// Load from network only.
        /// </summary>
        ReadNetworkOnly = 1,
    }
    /// <summary>
    /// Specifies which collection of leaderboard to return.
    /// </summary>
    public enum LeaderboardCollection {
        /// <summary>
        /// Load the public collection.
        /// </summary>
        Public = 1,
        /// <summary>
        /// Load the social collection.
        /// </summary>
        Social = 2,
    }
}
