/*
 * Builds a read-only dosage from either of two transfer objects, copying time and form
 * frequencies, unit keys, dose values and warning. The setters are private, so values come only
 * from the two constructors.
 */
using System.Collections.Generic;
using System.Linq;
using SyriRex.Shared.Dto;

namespace SyriRex.Models
{
        public class DosageModel
        {
            public DosageModel(HcvMedicinDosageDto hcvDosage)
            {
                // A null source leaves every property at its default: zero frequencies, null keys,
                // doses and warning, and IsEnabled false.
                if(hcvDosage == null)
                {
                    return;
                }
                FormFrequency = hcvDosage.FormFrequency;
                FormUnitKey = hcvDosage.FormUnitKey;
                MedicinDoses = hcvDosage.MedicinDoses;
                TimeFrequency = hcvDosage.TimeFrequency;
                TimeUnitKey = hcvDosage.TimeUnitKey;
                Warning = hcvDosage.Warning;
                IsEnabled = hcvDosage.IsEnabled;
            }

            /// <summary>
            /// Converts HtnMedicinDosageDto to DosageModel. Sorts the MedicinDoses with the order in doseKeyOrder.
            /// </summary>
            public DosageModel(HtnMedicinDosageDto htnDosage, Dictionary<string, int> doseKeyOrder)
            {
                if (htnDosage == null)
                {
                    return;
                }
                FormFrequency = htnDosage.FormFrequency;
                FormUnitKey = htnDosage.FormUnitKey;
                // Doses whose NameKey is not in doseKeyOrder get rank 0. OrderBy is stable, so
                // ties keep their source order. Example: ranks {b:1, a:2} with doses [a, c, b]
                // gives ranks 2, 0, 1, so the result is [c, b, a]. A null dose list stays null.
                // doseKeyOrder and each NameKey must be non-null, since ContainsKey throws on a
                // null key.
                MedicinDoses = htnDosage.MedicinDoses?.OrderBy(m => doseKeyOrder.ContainsKey(m.NameKey) ? doseKeyOrder[m.NameKey] : 0).ToList();
                TimeFrequency = htnDosage.TimeFrequency;
                TimeUnitKey = htnDosage.TimeUnitKey;
                Warning = htnDosage.Warning;
                // This path enables the dosage no matter what the source holds.
                IsEnabled = true;
            }

            public double TimeFrequency { get; private set; }
            public string TimeUnitKey { get; private set; }
            public double FormFrequency { get; private set; }
            public string FormUnitKey { get; private set; }
            public List<MedicinDoseValueDto> MedicinDoses { get; private set; }
            public string Warning { get; private set; }
            public bool IsEnabled { get; private set; }
        }
    }
