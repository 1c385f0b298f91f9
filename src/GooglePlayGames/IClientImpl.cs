using System;

namespace GooglePlayGames
{
	/**
 	 * Interface for an implementation class that presents only native
 	 * objects.
 	 */
	interface IClientImpl
	{
		GooglePlayGames.Native.PInvoke.PlatformConfiguration
			CreatePlatformConfiguration();

		/// <summary>
		/// reset asks for a new client in place of a reused one for this player.
		/// </summary>
		TokenClient CreateTokenClient(string playerId, bool reset);

		/// <summary>
		/// The native API client is passed as a raw pointer; the callback gets a status code
		/// together with the stats.
		/// </summary>
		void GetPlayerStats(System.IntPtr apiClientPtr,
    		System.Action<GooglePlayGames.BasicApi.CommonStatusCodes,
    		GooglePlayGames.BasicApi.PlayerStats> callback);
	}
}
