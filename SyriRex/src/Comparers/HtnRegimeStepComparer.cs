/*
 * Ranks hypertension regime steps by a score from either their six-month or their three-month
 * results. Callers set the public fields before sorting, and GetScore reads
 * BloodPressureControlType to pick which control average to use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SyriRex.Enums;
using SyriRex.Models.Htn;
using SyriRex.Shared.Dto;
using SyriRex.Shared.Enum;

namespace SyriRex.Comparers
{
    public class HtnRegimeStepComparer : IComparer<HtnResultStepModel>
    {
        /// <summary>
        /// Six months takes precedence when both flags are set.
        /// </summary>
        public bool SixMonthsEnabled;
        public bool ThreeMonthsEnabled;

        public BloodPressureControlType BloodPressureControlType;

        /// <summary>
        /// Compare uses these fields, so changing them between comparisons can give an inconsistent
        /// order within one sort.
        /// </summary>
        public int Compare(HtnResultStepModel x, HtnResultStepModel y)
        {
            if (x == null && y == null)
            {
                return 0;
            }

            if (SixMonthsEnabled)
            {
                return Comparer.Default.Compare(GetScore(x?.SixMonthsInfo), GetScore(y?.SixMonthsInfo));
            }

            if (ThreeMonthsEnabled)
            {
                return Comparer.Default.Compare(GetScore(x?.ThreeMonthsInfo), GetScore(y?.ThreeMonthsInfo));
            }

            // With neither period enabled, every pair compares equal.
            return 0;
        }

        private double GetScore(HtnStepInfoDto info)
        {
            // A missing step, period info or adverse-event average scores double.MinValue, which
            // puts it last.
            if (info?.AdverseEvents?.Average is null)
                return double.MinValue;

            // LessThan140 uses the plain control average; the other type uses the
            // under-140-or-minus-20 average.
            var bloodPressureControl = BloodPressureControlType == BloodPressureControlType.LessThan140
                ? info.BloodPressureControl?.Average
                : info.BloodPressureLessThan140OrMinus20?.Average;

            if (bloodPressureControl is null)
                return double.MinValue;

            var evidencePenalty = info.QualityOfEvidence == QualityOfEvidence.Low ? 1000 : 0;

            // For example control 70, events 10, cost 1000: 70 - 10 - 0.75 = 59.25; low
            // evidence subtracts a further 1000.
            return
                bloodPressureControl.Value
                - info.AdverseEvents.Average
                + Math.Pow(info.PatientCount, 1.0 / 3.0) * 0.001
                - info.Cost * 0.00075
                - evidencePenalty;
        }
    }
}
