namespace SyriRex.Shared.Constants
{
    public static class Constants
    {
        /// <summary>
        /// Minimum patient counts: fewer than 10 are shown as "-"; at least 80 grades High and at
        /// least 40 grades Medium.
        /// </summary>
        public const int MinPatientCount = 10;

        public const int HighQualityMinPatientCount = 80;
        public const int MediumQualityMinPatientCount = 40;
    }
}
