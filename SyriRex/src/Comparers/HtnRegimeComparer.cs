/*
 * Orders hypertension regimes by their last steps using the injected step comparer, then breaks
 * ties by name.
 */
using System.Collections;
using System.Collections.Generic;
using SyriRex.Models.Htn;

namespace SyriRex.Comparers
{
    public class HtnRegimeComparer : IComparer<HtnRegime>
    {
        private readonly IComparer<HtnResultStepModel> _stepComparer;

        public HtnRegimeComparer(IComparer<HtnResultStepModel> stepComparer)
        {
            _stepComparer = stepComparer;
        }

        public int Compare(HtnRegime x, HtnRegime y)
        {
            var stepComparison = _stepComparer.Compare(x.LastStep, y.LastStep);
            if (stepComparison != 0)
            {
                return stepComparison;
            }

            // Negating reverses the name order, so "B" compares less than "A".
            return -Comparer.Default.Compare(x.Name, y.Name);
        }
    }
}
