/*
 * Holds an interval as three doubles: lower bound, average and upper bound.
 */
namespace SyriRex.Shared.Dto
{
    public class ConfidenceInterval
    {
        public double LowerBound { get; set; }

        public double Average { get; set; }

        public double UpperBound { get; set; }
    }
}
