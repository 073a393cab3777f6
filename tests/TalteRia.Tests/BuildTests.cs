/*
 * Smoke tests that run the DalraVan Class1 entry point and the A00 licence check, then assert on
 * the value each returns and on a phrase in the text that ExampleRun.Capture hands back.
 */
using Xunit;

namespace TalteRia.Tests
{
    public class BuildTests
    {
        [Fact]
        public void Class1PrintsItsSeparatorAndReturnsZero()
        {
            int code = -1;
            string output = ExampleRun.Capture(() => code = DalraVan.Class1.Main(new string[0]));
            Assert.Equal(0, code);
            Assert.Contains("=========", output);
        }

        [Fact]
        public void LicenceCheckRefusesWithItsWarning()
        {
            bool granted = true;
            string output = ExampleRun.Capture(() => granted = TalteRia.A00.a00ac());
            Assert.False(granted);
            Assert.Contains("Licence Key not found", output);
        }
    }
}
