// Stand-in for the SyriRex backend server: one POST route per BackendPaths constant, every answer
// computed from the request and the data file (backend-data.json, or the file the setting
// SYRIREX_BACKEND_DATA names).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using SyriRex.Shared;
using SyriRex.Shared.Dto;
using SyriRex.Shared.Enum;
using SyriRex.Shared.Request;
using SyriRex.Shared.Response;
using static SyriRex.Shared.Constants.Constants;

namespace Backend
{
    public static class BackendApp
    {
        public const string DataFileSetting = "SYRIREX_BACKEND_DATA";

        /// <summary>
        /// Raises the lowest app version the data file supports.
        /// </summary>
        public const string LowestSupportedAppVersionSetting = "SYRIREX_LOWEST_SUPPORTED_APP_VERSION";

        /// <summary>
        /// Log requests are written to log, the console where none is given.
        /// </summary>
        public static WebApplication Create(string[] args, TextWriter log = null)
        {
            log ??= Console.Out;
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.ClearProviders();
            var app = builder.Build();

            var dataFile = Environment.GetEnvironmentVariable(DataFileSetting) ?? Path.Combine(AppContext.BaseDirectory, "backend-data.json");
            var data = JsonSerializer.Deserialize<BackendData>(File.ReadAllText(dataFile), new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true,
                Converters = { new JsonStringEnumConverter() }
            });
            var lowestSupported = new[] { data.LowestSupportedAppVersion, Environment.GetEnvironmentVariable(LowestSupportedAppVersionSetting) }
                .Where(v => v != null)
                .Max(Version.Parse);
            var catalogue = new Catalogue(data);

            bool IsSupported(BasicRequest request) =>
                Version.TryParse(request.RequestInfo?.AppVersion, out var version) && version >= lowestSupported;

            app.MapPost(BackendPaths.DomainChoicePath, (BasicRequest request) => new DomainChoiceResponse
            {
                Domains = data.Domains.Select(d => new DomainDto { Id = d.Id, Name = d.Name, IsEnabled = d.IsEnabled }).ToList(),
                VersionIsSupported = IsSupported(request)
            });
            app.MapPost(BackendPaths.AppVersionIsSupported, (BasicRequest request) => IsSupported(request));
            app.MapPost(BackendPaths.GetDatabaseUpdateVersions, (BasicRequest request) => new VersionResponse
            {
                DatabaseDomainVersions = data.Domains.Select(d => new DatabaseDomainVersion { Domain = d.Id, VersionDate = d.VersionDate }).ToList()
            });
            app.MapPost(BackendPaths.ReferencesPath, (BasicRequest request) => new ReferencesResponse { References = data.References });
            app.MapPost(BackendPaths.LogUserActivity, (LogRequest request) =>
            {
                log.WriteLine($"User activity of {request.RequestInfo?.AppGuid} ({request.RequestInfo?.Platform} {request.RequestInfo?.AppVersion}): {request.Caller}: {request.Message}");
                return request;
            });
            app.MapPost(BackendPaths.PatientProfilePath + "/{domain}", (Domain domain, BasicRequest request) => new PatientProfileSchema
            {
                ProfileCategories = data.Questions.Where(q => q.Domain == domain).Cast<ProfileCategoryDto>().ToList()
            });
            app.MapPost(BackendPaths.GetHcvTherapyPath, (GetTherapiesRequest request) => catalogue.FindHcvTherapies(request.PatientProfile));
            app.MapPost(BackendPaths.GetHtnTherapyPath, (GetTherapiesRequest request) => catalogue.FindHtnTherapies(request.PatientProfile));
            app.MapPost(BackendPaths.GetHcvDetailsPath + "/{regimeId}/{durationWeeks}", (long regimeId, int durationWeeks, GetHcvDetailsRequest request) =>
                catalogue.HcvDetails(regimeId, durationWeeks) is { } details ? Results.Ok(details) : Results.NotFound());
            app.MapPost(BackendPaths.GetHtnDetailsPath + "/{regimeId}", (long regimeId, GetHtnDetailsRequest request) =>
                catalogue.HtnDetails(regimeId) is { } details ? Results.Ok(details) : Results.NotFound());
            app.MapPost(BackendPaths.GetHtnDetailsFixedPath + "/{regimeStepId}", (int regimeStepId, GetHtnDetailsRequest request) =>
                catalogue.HtnStepDetails(regimeStepId) is { } details ? Results.Ok(details) : Results.NotFound());

            return app;
        }
    }

    /// <summary>
    /// The regimens of the data file as the routes answer them.
    /// </summary>
    public class Catalogue
    {
        private readonly BackendData _data;

        public Catalogue(BackendData data) => _data = data;

        /// <summary>
        /// Graded by patient count: High from HighQualityMinPatientCount, Medium from
        /// MediumQualityMinPatientCount, Low below.
        /// </summary>
        public static QualityOfEvidence Grade(int patientCount) =>
            patientCount >= HighQualityMinPatientCount ? QualityOfEvidence.High
            : patientCount >= MediumQualityMinPatientCount ? QualityOfEvidence.Medium
            : QualityOfEvidence.Low;

        public FindHcvTherapyResponse FindHcvTherapies(List<SelectedOption> profile)
        {
            var chosen = Chosen(profile);
            return new FindHcvTherapyResponse
            {
                IntermediatePatientProfile = chosen.Select(o => (int)o).OrderBy(o => o).ToList(),
                RegimeGroups = FittingGroups(Domain.HepatitisC, chosen).Select(g => new HcvRegimeGroupDto
                {
                    NameKey = g.NameKey,
                    Regimes = g.Regimes.Select(r => new HcvRegimeDto
                    {
                        Id = r.Id,
                        Name = r.Name,
                        RegimeSteps = r.Steps.Select(s => new HcvRegimeStepOverviewDto
                        {
                            Id = s.Id,
                            DurationWeeks = s.Weeks,
                            SustainedVirologicResponse = Interval(s.Svr),
                            AdverseEvents = s.AdverseEvents,
                            PatientCount = s.Patients,
                            QualityOfEvidence = Grade(s.Patients),
                            ReferenceCount = r.References.Count,
                            Cost = s.Cost,
                            MedicinDoses = DoseDescriptions(s)
                        }).ToList()
                    }).ToList()
                }).ToList()
            };
        }

        public FindHtnTherapyResponse FindHtnTherapies(List<SelectedOption> profile)
        {
            var chosen = Chosen(profile);
            return new FindHtnTherapyResponse
            {
                IntermediatePatientProfile = chosen.Select(o => (int)o).OrderBy(o => o).ToList(),
                RegimeGroups = FittingGroups(Domain.Hypertension, chosen).Select(g => new HtnRegimeGroupDto
                {
                    NameKey = g.NameKey,
                    Regimes = g.Regimes.Select(r => new HtnRegimeDto
                    {
                        Id = r.Id,
                        Name = r.Name,
                        Type = r.Type,
                        RegimeSteps = r.Steps.Select(s => new HtnResultRegimeStepDto
                        {
                            Id = s.Id,
                            MedicinDoses = DoseDescriptions(s),
                            ThreeMonthsInfo = StepInfo(r, s, s.ThreeMonths),
                            SixMonthsInfo = StepInfo(r, s, s.SixMonths)
                        }).ToList()
                    }).ToList()
                }).ToList()
            };
        }

        /// <summary>
        /// Null where the regimen has no step of that many weeks.
        /// </summary>
        public HcvRegimeDetailsResponse HcvDetails(long regimeId, int durationWeeks)
        {
            var regime = Regimes(Domain.HepatitisC).FirstOrDefault(r => r.Id == regimeId);
            var step = regime?.Steps.FirstOrDefault(s => s.Weeks == durationWeeks);
            if (step == null)
                return null;

            return new HcvRegimeDetailsResponse
            {
                References = DetailReferences(regime),
                RegimeStep = new HcvRegimeStepDetailDto
                {
                    Index = regime.Steps.IndexOf(step) + 1,
                    CountryCode = _data.CountryCode,
                    Currency = _data.Currency,
                    RegimeCostDuration = step.Cost,
                    DurationWeeks = step.Weeks,
                    MedicinDosages = step.Medicines.Select(m =>
                    {
                        var medicine = _data.Medicines[m.Name];
                        return new HcvMedicinDosageDto
                        {
                            TimeFrequency = medicine.TimeFrequency,
                            TimeUnitKey = medicine.TimeUnitKey,
                            FormFrequency = medicine.FormFrequency,
                            FormUnitKey = medicine.FormUnitKey,
                            MedicinDoses = new List<MedicinDoseValueDto> { DoseValue(m) },
                            AdverseEvents = medicine.AdverseEvents,
                            IsEnabled = true
                        };
                    }).ToList()
                }
            };
        }

        /// <summary>
        /// Every step of a regimen; null for an unknown id.
        /// </summary>
        public HtnRegimeDetailsResponse HtnDetails(long regimeId)
        {
            var regime = Regimes(Domain.Hypertension).FirstOrDefault(r => r.Id == regimeId);
            return regime == null ? null : HtnDetails(regime, regime.Steps);
        }

        /// <summary>
        /// One step of a regimen; null for an unknown id.
        /// </summary>
        public HtnRegimeDetailsResponse HtnStepDetails(int regimeStepId)
        {
            var regime = Regimes(Domain.Hypertension).FirstOrDefault(r => r.Steps.Any(s => s.Id == regimeStepId));
            return regime == null ? null : HtnDetails(regime, regime.Steps.Where(s => s.Id == regimeStepId).ToList());
        }

        /// <summary>
        /// Each step cites the regimen's references, so a regimen of several steps lists them again.
        /// </summary>
        private HtnRegimeDetailsResponse HtnDetails(RegimeData regime, List<StepData> steps) => new HtnRegimeDetailsResponse
        {
            References = steps.SelectMany(s => DetailReferences(regime)).ToList(),
            RegimeSteps = steps.Select(s => new HtnRegimeStepDetailDto
            {
                Index = regime.Steps.IndexOf(s) + 1,
                CountryCode = _data.CountryCode,
                Currency = _data.Currency,
                RegimeCostFourWeeks = s.Cost,
                RegimeCostOneYear = Math.Round(s.Cost * 365 / 28, 2),
                MedicinDosages = s.Medicines.Select(m =>
                {
                    var medicine = _data.Medicines[m.Name];
                    return new HtnMedicinDosageDto
                    {
                        TimeFrequency = medicine.TimeFrequency,
                        TimeUnitKey = medicine.TimeUnitKey,
                        FormFrequency = medicine.FormFrequency,
                        FormUnitKey = medicine.FormUnitKey,
                        MedicinDoses = new List<MedicinDoseValueDto> { DoseValue(m) }
                    };
                }).ToList()
            }).ToList(),
            AdverseEvents = steps.SelectMany(s => s.Medicines)
                .SelectMany(m => _data.Medicines[m.Name].AdverseEvents)
                .GroupBy(a => a.AdverseEventNameKey)
                .Select(g => g.First())
                .ToList()
        };

        private static HashSet<long> Chosen(List<SelectedOption> profile) =>
            (profile ?? new List<SelectedOption>()).SelectMany(o => o.SelectedOptions ?? new List<long>()).ToHashSet();

        private IEnumerable<RegimeData> Regimes(Domain domain) =>
            _data.Groups.Where(g => g.Domain == domain).SelectMany(g => g.Regimes);

        /// <summary>
        /// The groups of a domain with the regimens that fit the chosen options; a group without any
        /// is left out.
        /// </summary>
        private IEnumerable<GroupData> FittingGroups(Domain domain, HashSet<long> chosen) =>
            _data.Groups
                .Where(g => g.Domain == domain)
                .Select(g => new GroupData
                {
                    NameKey = g.NameKey,
                    Regimes = g.Regimes.Where(r => r.Requires.All(any => any.Any(chosen.Contains)) && !r.Excludes.Any(chosen.Contains)).ToList()
                })
                .Where(g => g.Regimes.Any());

        private HtnStepInfoDto StepInfo(RegimeData regime, StepData step, OutcomeData outcome) => outcome == null ? null : new HtnStepInfoDto
        {
            BloodPressureControl = Interval(outcome.Control),
            BloodPressureLessThan140OrMinus20 = Interval(outcome.ControlOrMinus20),
            AdverseEvents = Interval(outcome.AdverseEvents),
            PatientCount = outcome.Patients,
            QualityOfEvidence = Grade(outcome.Patients),
            ReferenceCount = regime.References.Count,
            Cost = step.Cost
        };

        private static ConfidenceInterval Interval(double[] bounds) => bounds == null ? null : new ConfidenceInterval
        {
            LowerBound = bounds[0],
            Average = bounds[1],
            UpperBound = bounds[2]
        };

        private List<MedicinDoseDescriptionDto> DoseDescriptions(StepData step) => step.Medicines.Select(m => new MedicinDoseDescriptionDto
        {
            NameKey = m.Name,
            UnitKey = _data.Medicines[m.Name].UnitKey,
            DoseDescription = m.Dose.ToString(CultureInfo.InvariantCulture)
        }).ToList();

        private MedicinDoseValueDto DoseValue(DoseData dose) => new MedicinDoseValueDto
        {
            NameKey = dose.Name,
            UnitKey = _data.Medicines[dose.Name].UnitKey,
            Dose = dose.Dose
        };

        private List<DetailReferenceDto> DetailReferences(RegimeData regime) => regime.References
            .Select(i => _data.References[i])
            .Select(r => new DetailReferenceDto { Author = r.Author, JournalName = r.JournalName, JournalIssueDate = r.JournalIssueDate, Url = r.Url })
            .ToList();
    }
}
