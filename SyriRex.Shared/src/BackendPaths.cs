/*
 * Holds the relative route strings the client uses for backend calls. Each one is a compile-time
 * constant, so it can be read or joined to a base address without creating an instance.
 */
namespace SyriRex.Shared
{
    public class BackendPaths
    {
        public const string DomainChoicePath = "domains";
        public const string ReferencesPath = "references";
        public const string LogUserActivity = "logging/loguseractivity";

        /// <summary>
        /// The paths below are grouped by their first segment: profile, result, details and
        /// version.
        /// </summary>
        public const string PatientProfilePath = "patientprofile/getprofileoptions";
        public const string GetHcvTherapyPath = "result/gethcvtherapies";
        public const string GetHtnTherapyPath = "result/gethtntherapies";
        public const string GetHtnDetailsPath = "details/gethtndetails";
        public const string GetHtnDetailsFixedPath = "details/gethtnregimestepdetails";
        public const string GetHcvDetailsPath = "details/gethcvdetails";
        public const string GetDatabaseUpdateVersions = "version/getdatabaseupdates";
        public const string AppVersionIsSupported = "version/appversionissupported";
    }
}
