/*
 * Pairs one dosage with the list of adverse events given for it.
 */
using System.Collections.Generic;

namespace SyriRex.Models
{
    public class DosageAdverseEventModel
    {
        public DosageModel Dosage { get; set; }
        public List<AdverseEventModel> AdverseEvents { get; set; }
    }
}
