namespace GooglePlayGames {
    /**
    * Delegate for unlocking, incrementing and revealing achievements. Since this
    * is shared between Android and iOS, the semantics here follow iOS's
    * expectation, where the progress number is a floating point number between 0 to 100.
    */
    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}
