/*
 * Checks the comparers that rank therapies and regimens: Compare(x, y) below zero means x ranks
 * lower, above zero higher. Hepatitis C therapies are ranked by response, adverse events, weeks
 * and cost, with low evidence and a missing response last, and a regimen group takes its best
 * therapy. Hypertension steps are ranked by the months that are checked and the chosen measure,
 * and regimens by their last step and then their name. The small builders fill every field with a
 * default, so each assertion changes only the value it tests.
 */
using System.Linq;
using SyriRex.Comparers;
using SyriRex.Enums;
using SyriRex.Models.Hcv;
using SyriRex.Models.Htn;
using SyriRex.Shared.Dto;
using SyriRex.Shared.Enum;
using Xunit;

namespace SyriRex.Tests
{
    public class RankingTests
    {
        /// <summary>
        /// A null response leaves the sustained virologic response out entirely, instead of giving
        /// it an average of zero.
        /// </summary>
        private static HcvTherapyOverview Therapy(double? response, QualityOfEvidence quality = QualityOfEvidence.High, string adverseEvents = "<1", int weeks = 12, double cost = 0, int patients = 100) =>
            new HcvTherapyOverview(new HcvRegimeStepOverviewDto
            {
                SustainedVirologicResponse = response == null ? null : new ConfidenceInterval { Average = response.Value },
                QualityOfEvidence = quality,
                AdverseEvents = adverseEvents,
                DurationWeeks = weeks,
                Cost = cost,
                PatientCount = patients
            }, 1);

        [Fact]
        public void HepatitisCTherapiesRankByResponseLessAdverseEventsCostAndWeeksWithLowEvidenceAndNoResponseLast()
        {
            var comparer = new HcvTherapyComparer();

            // Two nulls are equal, and null ranks below any therapy, even one with a response of
            // -5000.
            Assert.Equal(0, comparer.Compare(null, null));
            Assert.True(comparer.Compare(null, Therapy(-5000)) < 0);
            // A missing response ranks below even a very poor one, and low evidence ranks below
            // medium, even at 99 against 60.
            Assert.True(comparer.Compare(Therapy(null), Therapy(-5000)) < 0);
            Assert.True(comparer.Compare(Therapy(99, QualityOfEvidence.Low), Therapy(60, QualityOfEvidence.Medium)) < 0);
            // More adverse events, more weeks and more cost each rank lower at an equal response,
            // while more patients rank higher.
            Assert.True(comparer.Compare(Therapy(95, adverseEvents: "10-20"), Therapy(95, adverseEvents: "6")) < 0);
            Assert.True(comparer.Compare(Therapy(95, weeks: 24), Therapy(95, weeks: 8)) < 0);
            Assert.True(comparer.Compare(Therapy(95, cost: 60000), Therapy(95, cost: 30000)) < 0);
            Assert.True(comparer.Compare(Therapy(95, patients: 1000), Therapy(95, patients: 10)) > 0);
        }

        [Fact]
        public void AHepatitisCGroupRanksByTheBestTherapyOfItsRegimens()
        {
            // The 95 therapy wins over the 99 one because that has low evidence; 90 and the
            // missing response rank below it.
            var best = Therapy(95);
            var group = new HcvRegimeGroup
            {
                Regimes = new[]
                {
                    new HcvRegime { Therapies = new[] { Therapy(90), best } },
                    new HcvRegime { Therapies = new[] { Therapy(99, QualityOfEvidence.Low), Therapy(null) } }
                }
            };

            Assert.Same(best, group.BestTherapy);
        }

        /// <summary>
        /// The defaults give a second measure of 0 and adverse events of 10 at high evidence, so a
        /// test changes only the values it names.
        /// </summary>
        private static HtnStepInfoDto Info(double? control, double? controlOrMinus20 = 0, double? adverseEvents = 10, QualityOfEvidence quality = QualityOfEvidence.High) => new HtnStepInfoDto
        {
            BloodPressureControl = control == null ? null : new ConfidenceInterval { Average = control.Value },
            BloodPressureLessThan140OrMinus20 = controlOrMinus20 == null ? null : new ConfidenceInterval { Average = controlOrMinus20.Value },
            AdverseEvents = adverseEvents == null ? null : new ConfidenceInterval { Average = adverseEvents.Value },
            QualityOfEvidence = quality,
            PatientCount = 100
        };

        private static HtnResultStepModel Step(HtnStepInfoDto threeMonths, HtnStepInfoDto sixMonths = null) =>
            new HtnResultStepModel(new HtnResultRegimeStepDto { ThreeMonthsInfo = threeMonths, SixMonthsInfo = sixMonths });

        [Fact]
        public void HypertensionStepsRankByTheCheckedMonthsAndMeasure()
        {
            // Each step is good in one period: goodAtThree has control 70 at three months and 40
            // at six, goodAtSix the reverse.
            var goodAtThree = Step(Info(70, controlOrMinus20: 50), Info(40));
            var goodAtSix = Step(Info(40, controlOrMinus20: 60), Info(70));
            var comparer = new HtnRegimeStepComparer { SixMonthsEnabled = true, ThreeMonthsEnabled = true };

            // With both periods checked, goodAtSix ranks higher although both sum to 110, so the
            // six-month value decides.
            Assert.True(comparer.Compare(goodAtSix, goodAtThree) > 0);
            comparer.SixMonthsEnabled = false;
            // With only three months checked, 40 against 70 ranks goodAtSix lower.
            Assert.True(comparer.Compare(goodAtSix, goodAtThree) < 0);
            comparer.BloodPressureControlType = BloodPressureControlType.LessThan140OrMinus20;
            // Under the other measure at three months, goodAtSix's 60 beats goodAtThree's 50.
            Assert.True(comparer.Compare(goodAtSix, goodAtThree) > 0);
            comparer.ThreeMonthsEnabled = false;
            // With no period checked, there is nothing left to compare.
            Assert.Equal(0, comparer.Compare(goodAtSix, goodAtThree));
        }

        [Fact]
        public void HypertensionStepsWithoutAveragesOrWithLowEvidenceRankLast()
        {
            var comparer = new HtnRegimeStepComparer { ThreeMonthsEnabled = true };
            // Poor has a very low control of -500 but no adverse events, so every step below it
            // ranks lower only for its missing or low-evidence data.
            var poor = Step(Info(-500, adverseEvents: 0));

            // Missing adverse events, a missing control, or low evidence each rank below poor,
            // while medium evidence ranks above it.
            Assert.True(comparer.Compare(Step(Info(90, adverseEvents: null)), poor) < 0);
            Assert.True(comparer.Compare(Step(Info(null)), poor) < 0);
            Assert.True(comparer.Compare(Step(Info(90, quality: QualityOfEvidence.Low)), poor) < 0);
            Assert.True(comparer.Compare(Step(Info(90, quality: QualityOfEvidence.Medium)), poor) > 0);
            comparer.SixMonthsEnabled = true;
            // Once six months are checked, poor has no six-month info and ranks below a step that
            // has it.
            Assert.True(comparer.Compare(poor, Step(Info(90), Info(60))) < 0);
        }

        [Fact]
        public void HypertensionRegimensRankByTheirLastStepThenByName()
        {
            var comparer = new HtnRegimeComparer(new HtnRegimeStepComparer { ThreeMonthsEnabled = true });
            // Regimens built here differ only in their name and the control of their last step.
            HtnRegime Regime(string name, double control) => new HtnRegime { Name = name, LastStep = Step(Info(control)) };

            var ranked = new[] { Regime("B", 60), Regime("C", 60), Regime("A", 60), Regime("D", 70) }
                .OrderByDescending(r => r, comparer)
                .Select(r => r.Name);

            // D ranks first on its 70; the three ties at 60 follow in name order even under
            // descending order, so the comparer ranks an earlier name as higher.
            Assert.Equal(new[] { "D", "A", "B", "C" }, ranked);
        }
    }
}
