/*
 * Calls the value converters directly with prepared inputs and checks the strings and flags they
 * return, covering singular and plural units, both dose list types and null or empty input.
 */
using System.Collections.Generic;
using SyriRex.Converters;
using SyriRex.Models;
using SyriRex.Shared.Dto;
using Xunit;

namespace SyriRex.Tests
{
    public class ConverterTests
    {
        [Fact]
        public async System.Threading.Tasks.Task TheConvertersHandleUnitsBothDoseListsAndMissingValues()
        {
            await Phone.Start();
            var dosage = new DosageToStringConverter();
            var medicines = new MedicinListToStringConverter();
            var percentage = new ConfidenceIntervalToAveragePercentageConverter();

            // A form frequency of 1 yields the singular unit and a time frequency of 2 the plural;
            // the next line swaps the counts so each word is checked both ways.
            Assert.Equal("1 tablet 2 times a day", dosage.Convert(new DosageModel(new HcvMedicinDosageDto { FormFrequency = 1, FormUnitKey = "Tablet", TimeFrequency = 2, TimeUnitKey = "TimesPerDay" }), null, null, null));
            Assert.Equal("2 tablets 1 time a day", dosage.Convert(new DosageModel(new HcvMedicinDosageDto { FormFrequency = 2, FormUnitKey = "Tablet", TimeFrequency = 1, TimeUnitKey = "TimesPerDay" }), null, null, null));
            Assert.Equal("Lisinopril 20 mg + Amlodipine 5 mg", medicines.Convert(new List<MedicinDoseDescriptionDto>
            {
                new MedicinDoseDescriptionDto { NameKey = "Lisinopril", UnitKey = "mg", DoseDescription = "20" },
                new MedicinDoseDescriptionDto { NameKey = "Amlodipine", UnitKey = "mg", DoseDescription = "5" }
            }, null, null, null));
            // A value list formats its double dose, so 12.5 stays 12.5, while a description list
            // shows its text as given; both join medicines with ' + '.
            Assert.Equal("Hydrochlorothiazide 12.5 mg", medicines.Convert(new List<MedicinDoseValueDto> { new MedicinDoseValueDto { NameKey = "Hydrochlorothiazide", UnitKey = "mg", Dose = 12.5 } }, null, null, null));
            // Null input gives an empty string here, but '-' from the percentage converter.
            Assert.Equal(string.Empty, medicines.Convert(null, null, null, null));
            Assert.Equal("-", percentage.Convert(null, null, null, null));
            // Null does not count as an empty list but an existing empty one does; NoneConverter
            // is true only while no value is true, and a null counts as not true.
            Assert.Equal(false, new IsEmptyAndNotNullConverter().Convert(null, null, null, null));
            Assert.Equal(true, new IsEmptyAndNotNullConverter().Convert(new List<int>(), null, null, null));
            Assert.Equal(true, new NoneConverter().Convert(new object[] { false, null }, null, null, null));
            Assert.Equal(false, new NoneConverter().Convert(new object[] { false, true }, null, null, null));
        }
    }
}
