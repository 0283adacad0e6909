/*
 * Feeds one tgc line for a sensor with limits 0..10 through GSTstov.getTgcValues. It checks the
 * status symbol, shown value and retr text stored in the sensor's tgcInfo. Each case timestamps
 * its line ageMin minutes in the past, seeds the previous status, and builds a one-row ListView
 * whose Tag is the sensor.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace TG_RenreTra.Tests
{
    /// <summary>The status rules that GSTstov.getTgcValues applies to a sensor's tgc line.</summary>
    public class TgcStatusTests
    {
        [Theory]
        [InlineData("Open", "", 0, "Rhi", "Open", "")]                                  // switch
        [InlineData("Closed", "", 0, "G", "Closed", "")]
        [InlineData("RelAlarm", "", 0, "Rhi", "RelAlarm", "")]                          // relay
        [InlineData("RelOK", "", 0, "G", "RelOK", "")]
        [InlineData("NOSENS|12", "", 0, "E", "NOSENS", "")]                             // error
        [InlineData("-30.5\t°C\t10/10\tA-", "", 0, "Rlo", "-30.5 °C", "10/10 A-")]
        [InlineData("40.5\t°C\t10/10\tA+", "", 0, "Rhi", "+40.5 °C", "10/10 A+")]
        [InlineData("12.0\t°C\t6/5+", "", 0, "Rhi", "+12.0 °C", "6/5+")]               // passes above the maximum
        [InlineData("1.0\t°C\t3/5-", "", 0, "Ylo", "+1.0 °C", "3/5-")]                 // passes below it
        [InlineData("1.0\t°C\t3/5-", "Rlo", 0, "Rlo", "+1.0 °C", "3/5- (upgraded from Ylo)")]
        [InlineData("21.5\t°C", "", 0, "G", "+21.5 °C", "")]
        [InlineData("Open", "", 11, "OLD", "Open", "")]                                 // older than two intervals
        [InlineData(null, "", 0, "nf", "!Err: File \"S-1.tgc\" not found!", "n/a")]
        public void TgcLineGivesStatus(string tgc, string prevStat, int ageMin, string stat, string value, string retr)
        {
            using (var tg = new TgFolder())
            {
                var sens = tg.Add("S-1", "Lab", "", 0, 0, 10);
                sens.tgcInfo.tgcStatSymbol = prevStat;
                if (tgc != null)
                    tg.Tgc("S-1", DateTime.Now.AddMinutes(-ageMin).ToString(GST.myDTformat) + "\t" + tgc);
                var lv = new ListView();
                lv.Items.Add(new ListViewItem("S-1") { Tag = sens });
                // tgcPath points the lookup at the test's tgc folder; tgIntervalMin sets the age
                // limit for OLD.
                var gS = new GSTstov(lv, new ListView(), tg.Scx) { tgcPath = tg.TgcDir, tgIntervalMin = 5 };

                gS.getTgcValues(null);
                Assert.Equal(new[] { stat, value, retr }, new[] { sens.tgcInfo.tgcStatSymbol, sens.tgcInfo.tgcCurrValue, sens.tgcInfo.tgcRetr });
            }
        }

        [Fact]
        public void UnreadableTgcLineFailsOnlyItsSensor()
        {
            using (var tg = new TgFolder())
            {
                string dt = DateTime.Now.ToString(GST.myDTformat) + "\t";
                // The '|' inside the pass-count field makes this line unreadable.
                var bad = tg.Add("S-1", "Lab", "", 0, 0, 10, dt + "5.0\t°C\t|2/5+");
                var next = tg.Add("S-2", "Lab", "", 0, 0, 10, dt + "5.0\t°C");
                var lv = new ListView();
                lv.Items.Add(new ListViewItem("S-1") { Tag = bad });
                lv.Items.Add(new ListViewItem("S-2") { Tag = next });
                var gS = new GSTstov(lv, new ListView(), tg.Scx) { tgcPath = tg.TgcDir, tgIntervalMin = 5 };

                gS.getTgcValues(null);
                // S-1 falls back to nf and n/a while S-2, read after it, still gets G, so one bad
                // line does not stop the others.
                Assert.Equal(new[] { "nf", "n/a", "G" }, new[] { bad.tgcInfo.tgcStatSymbol, bad.tgcInfo.tgcRetr, next.tgcInfo.tgcStatSymbol });
                Assert.StartsWith("!Err: Line of \"S-1.tgc\" not readable: ", bad.tgcInfo.tgcCurrValue);
            }
        }
    }
}
