// Part of the stand-in for the SyriRex backend server: the shape of its data file,
// backend-data.json.
using System;
using System.Collections.Generic;
using SyriRex.Shared.Dto;
using SyriRex.Shared.Enum;

namespace Backend
{
    public class BackendData
    {
        public string LowestSupportedAppVersion { get; set; }
        public string CountryCode { get; set; }
        public string Currency { get; set; }
        public List<DomainData> Domains { get; set; }
        public List<ProfileCategoryData> Questions { get; set; }
        public Dictionary<string, MedicineData> Medicines { get; set; }
        public List<ReferenceDto> References { get; set; }
        public List<GroupData> Groups { get; set; }
    }

    public class DomainData
    {
        public Domain Id { get; set; }
        public string Name { get; set; }
        public bool IsEnabled { get; set; }
        public DateTime VersionDate { get; set; }
    }

    public class ProfileCategoryData : ProfileCategoryDto
    {
        public Domain Domain { get; set; }
    }

    public class MedicineData
    {
        public string UnitKey { get; set; }
        public double TimeFrequency { get; set; }
        public string TimeUnitKey { get; set; }
        public double FormFrequency { get; set; }
        public string FormUnitKey { get; set; }
        public List<AdverseEventsDto> AdverseEvents { get; set; }
    }

    public class GroupData
    {
        public Domain Domain { get; set; }
        public string NameKey { get; set; }
        public List<RegimeData> Regimes { get; set; }
    }

    /// <summary>
    /// A regimen fits a profile when every set in Requires shares an option with the profile and
    /// no option of Excludes is chosen.
    /// </summary>
    public class RegimeData
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public RegimeType Type { get; set; }
        public List<List<long>> Requires { get; set; } = new List<List<long>>();
        public List<long> Excludes { get; set; } = new List<long>();
        /// <summary>
        /// Indexes into BackendData.References.
        /// </summary>
        public List<int> References { get; set; } = new List<int>();
        public List<StepData> Steps { get; set; }
    }

    public class StepData
    {
        public int Id { get; set; }
        public List<DoseData> Medicines { get; set; }
        /// <summary>
        /// Hepatitis C: weeks of treatment, SVR (lower, average, upper), adverse events as text,
        /// patients, and the cost of the whole treatment.
        /// </summary>
        public int Weeks { get; set; }
        public double[] Svr { get; set; }
        public string AdverseEvents { get; set; }
        public int Patients { get; set; }
        /// <summary>
        /// The cost of the whole treatment for hepatitis C, of four weeks for hypertension.
        /// </summary>
        public double Cost { get; set; }
        public OutcomeData ThreeMonths { get; set; }
        public OutcomeData SixMonths { get; set; }
    }

    public class DoseData
    {
        public string Name { get; set; }
        public double Dose { get; set; }
    }

    /// <summary>
    /// Hypertension outcomes at one follow-up time, each as lower, average and upper bound.
    /// </summary>
    public class OutcomeData
    {
        public double[] Control { get; set; }
        public double[] ControlOrMinus20 { get; set; }
        public double[] AdverseEvents { get; set; }
        public int Patients { get; set; }
    }
}
