/*
 * Plain data holders for a cost comparison: a list of dosages and a currency, plus two priced
 * items, each a duration, its unit and a cost.
 */
using System.Collections.Generic;

namespace SyriRex.Models
{
    public class CostModel
    {
        /// <summary>
        /// Defaults to true for every new instance.
        /// </summary>
        public bool IsNotLastItem { get; set; } = true;

        public List<DosageModel> Dosages { get; set; }
        public string Currency { get; set; }
        public CostModelItem LeftItem { get; set; }     
        public CostModelItem RightItem { get; set; }     
        }

    public class CostModelItem
    {
        public int Duration { get; set; }
        public string DurationUnit { get; set; }
        public double Cost { get; set; }
    }
}
