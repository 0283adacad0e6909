/*
 * Checks the filter path the program uses. The filter text has its spaces inside single quotes
 * replaced and goes to GSTstov.setFilterFromPara. sensMatchesFilter then picks sensors of a
 * temporary TgFolder, or a bad filter comes back as an error text.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TG_RenreTra.Tests
{
    public class FilterTests
    {
        /// <summary>
        /// Each call builds a new GSTstov, so no filter carries over; labels come in allSensors
        /// order, which the expected arrays follow.
        /// </summary>
        static string[] Matching(TgFolder tg, string filter, out string err)
        {
            var gS = new GSTstov(new ListView(), new ListView(), tg.Scx);
            err = gS.setFilterFromPara(GST.ReplSpcInSingleQuotes(filter, GSTstov.cReplSpcInQuery));
            return tg.Scx.allSensors.Values.Where(gS.sensMatchesFilter).Select(s => s.Label).ToArray();
        }

        [Fact]
        public void FilterSelectsSensorsThroughFinderAndElement()
        {
            using (var tg = new TgFolder())
            {
                tg.Add("T-01", "Lab 1", "Freezer", 0, -25, -15);
                tg.Add("T-02", "Lab 1", "Fridge", 3, 2, 8);
                tg.Add("T-03", "Lab 1", "Incubator", 4, 36, 38);
                tg.Add("T-04", "Lab 2", "Cold room", 9, 0, 6);

                // Of the three Lab 1 sensors, T-02 falls to its label and T-01 to SRC=SC1, leaving
                // T-03.
                Assert.Equal(new[] { "T-03" }, Matching(tg, "LOCATION='Lab 1' and not (LABEL=T-02 or SRC=SC1)", out string err));
                Assert.Equal("", err);
                Assert.Equal(new[] { "T-01", "T-04" }, Matching(tg, "LBL=t-01 OR IP-ADDRESS=10.0.0.4", out err));
                Assert.Equal(new[] { "T-03", "T-04" }, Matching(tg, "LABEL>=T-03", out err));
                // Source names hold spaces: they reach the filter with '·' like the other columns.
                Assert.Equal(new[] { "T-02" }, Matching(tg, "SOURCE='SC8 Port3'", out err));
            }
        }

        /// <summary>
        /// The stage and the detail must both occur as substrings of the message, so their spelling
        /// has to match the message text exactly.
        /// </summary>
        [Theory]
        [InlineData("LABEL=T-01 $", "parse filter", "'$'")]
        [InlineData("LABEL T-01", "anaylze filter", "comparison operator")]
        [InlineData("(LABEL=T-01", "anaylze filter", "')'")]
        [InlineData("LABEL=T-01 and", "anaylze filter", "ends")]
        [InlineData("COLOUR=red", "anaylze filter", "Property COLOUR is not supported")]
        public void BadFilterComesBackAsMessage(string filter, string stage, string detail)
        {
            using (var tg = new TgFolder())
            {
                tg.Add("T-01", "Lab 1", "Freezer", 0, -25, -15);
                var all = Matching(tg, filter, out string err);
                Assert.Contains(stage, err);
                Assert.Contains(detail, err);
                Assert.Equal(new[] { "T-01" }, all);    // fltExpression stays unset: every sensor
            }
        }
    }
}
