namespace SyriRex
{
    public static class AppConstants
    {
        /// <summary>
        /// Culture names starting with this get the Dutch guideline links.
        /// </summary>
        public const string DutchCulturePrefix = "nl";

        public const string PlayStoreLink = "https://play.google.com/store/apps/details?id=example.syrirex";
        public const string AppStoreLink = "https://apps.apple.com/app/syrirex/id000000000";
        public const string MicrosoftStoreLink = "ms-windows-store://pdp/?productid=EXAMPLESYRIREX";
        public const string MicrosoftStoreReviewLink = "ms-windows-store://review/?productid=EXAMPLESYRIREX";
    }
}
