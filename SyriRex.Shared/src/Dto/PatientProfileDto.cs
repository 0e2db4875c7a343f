/*
 * Holds profile options as tuples, each pairing an int with its own list of ints.
 */
using System.Collections.Generic;

namespace SyriRex.Shared.Dto
{
    public class PatientProfileDto
    {
        public List<(int, List<int>)> Options { get; set; }
    }
}
