using GooglePlayGames.BasicApi;
using System;

namespace GooglePlayGames
{
    /**
     * Interface for utility/backwards compat class that encapsulates OAuth
     * functionality
     */
    internal interface TokenClient
    {
        /**
         * Returns the email address whose tokens are being retrieved.
         *
         * @return Email address whose tokens are being retrieved.  Null if
         *         tokens are not available.
         */
        string GetEmail();

        /// <summary>
        /// Asynchronous form; the callback gets a status code and the email, which may be null when
        /// tokens are not available.
        /// </summary>
        void GetEmail(Action<CommonStatusCodes, string> callback);

        /*
         * Returns the access token.
         * @return access token. Null if user not logged in.
         */
        string GetAccessToken();

		/**
         * Retrieves the ID token for a particular server client ID.
         * @param serverClientId OAuth 2.0 Client ID of the server.
         *  @param idTokenCallback is invoked with the desired ID.
         */
		void GetIdToken(string serverClientId,
                        Action<string> idTokenCallback);

        /**
         * Sets the rationale for consent. If rationales are specified and
         * consent is specified in scopes, a dialog is shown to the user with the
         * rationale.
         * @param rationale The message to show to the user explaining why this
         *         game needs consent.
         */
        void SetRationale(string rationale);
   }
}
