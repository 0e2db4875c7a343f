/*
 * Ranks hepatitis C therapy overviews by a single numeric score so that a better option compares
 * greater. Compare scores both sides with GetScore and orders them with the default comparer. The
 * score starts from the average sustained virologic response and subtracts twice an adverse-event
 * fraction that GetAdverseEventScore reads from a category string. It then adds a tiny cube-root
 * patient-count bonus and subtracts cost, low-evidence and duration terms. For example, with
 * response 95, events "10", 1000 patients, cost 60000 and 12 weeks: 95 − 0.2 + 0.01 − 0.5 − 0.12 =
 * 94.19.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SyriRex.Models.Hcv;
using SyriRex.Shared.Enum;

namespace SyriRex.Comparers
{
    public class HcvTherapyComparer : IComparer<HcvTherapyOverview>
    {
        public const string LessThanOne = "<1";
        public const string Six = "6";
        public const string Ten = "10";
        public const string TenToTwenty = "10-20";
        public const string Twenty = "20";

        public int Compare(HcvTherapyOverview x, HcvTherapyOverview y)
        {
            if (x == null && y == null)
            {
                return 0;
            }

            // A null overview, or one with no response average, scores double.MinValue and so
            // sorts below every scored option.
            return Comparer.Default.Compare(GetScore(x), GetScore(y));
        }

        private double GetScore(HcvTherapyOverview info)
        {
            if (info?.SustainedVirologicResponse?.Average is null)
                return double.MinValue;

            // Low evidence loses 1000, which drops the option below any option with better
            // evidence.
            var evidencePenalty = info.QualityOfEvidence == QualityOfEvidence.Low ? 1000 : 0;

            return info.SustainedVirologicResponse.Average
                   - 2 * GetAdverseEventScore(info.AdverseEvents)
                   + Math.Pow(info.PatientCount, 1.0 / 3.0) * 0.001
                   - info.Cost / 120000.0
                   - evidencePenalty
                   - info.DurationWeeks / 100.0;
        }

        private double GetAdverseEventScore(string adverseEvents)
        {
            // Any string not listed, including null, adds no adverse-event penalty; the "10-20"
            // band uses its midpoint.
            return adverseEvents switch
            {
                LessThanOne => 0.01,
                Six => 0.06,
                Ten => 0.1,
                TenToTwenty => 0.15,
                Twenty => 0.2,
                _ => 0
            };
        }
    }
}
