/*
 * Opens the main window frmSensStat on sample sensors in the OK, yellow, red, error, missing-file
 * and not-polled states, and reads its private controls by reflection. The tests cover the first
 * listing with colours and counters, hiding green rows, RefreshList after tgc files change, column
 * sorting with label order as tie-break, the summary window's counts, and layout kept across close
 * and reopen. Each test calls tg.Params before Open, which resets the static start parameters and
 * deletes stored values for the ID.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace TG_RenreTra.Tests
{
    /// <summary>The main window, created and shown as Program.Main does, on a TG folder of six sensors.</summary>
    public class SensStatTests
    {
        /// <summary>
        /// Taken once, in the program's own date format, so every reading is current and the
        /// expected timestamp column matches.
        /// </summary>
        static readonly string dt = DateTime.Now.ToString(GST.myDTformat) + "\t";

        static TgFolder Sample()
        {
            var tg = new TgFolder();
            // Expected states against each sensor's limits: T-01 at -20.3 within -25..-15 is G.
            // T-02 at 8.4 above 8 with "2/5+" is Yhi. T-03 at 35.1 below 36 with "6/5-" is Rlo.
            // H-01 is E, T-04 has no tgc file (nf), and T-05 with poll 0 is dis.
            tg.Add("T-01", "Lab 1", "Freezer A", 0, -25, -15, dt + "-20.3\t°C");
            tg.Add("T-02", "Lab 1", "Fridge B", 3, 2, 8, dt + "8.4\t°C\t2/5+");
            tg.Add("T-03", "Lab 2", "Incubator", 4, 36, 38, dt + "35.1\t°C\t6/5-");
            tg.Add("H-01", "Lab 2", "Room humidity", 10, 30, 60, dt + "Sensor FAIL");
            tg.Add("T-04", "Store", "Cold room", 9, 0, 6);
            tg.Add("T-05", "Store", "Spare probe", 5, 0, 30, dt + "21.0\t°C", 0);
            return tg;
        }

        static frmSensStat Open()
        {
            var frm = new frmSensStat();
            frm.Show();
            return frm;
        }

        /// <summary>
        /// Finds the row whose label column matches; Single throws when the label is absent or
        /// appears twice.
        /// </summary>
        static ListViewItem Row(frmSensStat frm, string label) => TgFolder.Lv(frm).Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == label);

        static string[] Column(frmSensStat frm, int col) => TgFolder.Lv(frm).Items.Cast<ListViewItem>().Select(i => i.SubItems[col].Text).ToArray();

        static T Ctl<T>(Form frm, string name) => TgFolder.Field<T>(frm, name);

        /// <summary>
        /// Calls the protected OnColumnClick by reflection, which raises ColumnClick as a header
        /// click would, without mouse input.
        /// </summary>
        static void ClickColumn(frmSensStat frm, int col) =>
            typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(TgFolder.Lv(frm), new object[] { new ColumnClickEventArgs(col) });

        [Fact]
        public void StartListsSensorsWithStatusColoursAndCounts()
        {
            using (var tg = Sample())
            {
                tg.Params();
                var frm = Open();
                var gS = Ctl<GSTstov>(frm, "gS");
                Assert.Equal(GST.ShowVersion(), frm.Text);
                // Sorted by status, ascending, as nothing is stored.
                Assert.Equal(new[] { "dis", "G", "Yhi", "Rlo", "E", "nf" }, Column(frm, 0));
                Assert.Equal("Status / Ascending", Ctl<Label>(frm, "lblSort").Text);

                var t2 = Row(frm, "T-02");
                Assert.Equal(new[] { "Yhi", "T-02", "Lab 1", dt.Trim(), "", "+2.0 °C", "", "+8.0 °C", "+8.4 °C", "2/5+", "Fridge B", "SC8 Port3", "10.0.0.2" },
                    t2.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                Assert.Equal("T-02", ((clsSCX.aSensor)t2.Tag).Label);
                Assert.Equal(gS.stats[1].colBG, t2.SubItems[1].BackColor);
                Assert.Equal(gS.colTooHi, t2.SubItems[8].BackColor);
                Assert.Equal(gS.colTooLow, Row(frm, "T-03").SubItems[4].BackColor);
                Assert.Equal("+35.1 °C", Row(frm, "T-03").SubItems[4].Text);
                Assert.Equal(gS.colG, Row(frm, "T-01").SubItems[6].BackColor);
                Assert.Equal(gS.stats[0].colFG, Row(frm, "T-01").SubItems[1].ForeColor);
                Assert.Equal(gS.stats[3].colBG, Row(frm, "T-04").SubItems[0].BackColor);
                Assert.Equal("!Err: File \"T-04.tgc\" not found!", Row(frm, "T-04").SubItems[6].Text);

                // OLD, nf, E, Rhi, Rlo, Yhi, Ylo, G, dis, n/a; status bar: offline, error, red, yellow, green.
                Assert.Equal(new[] { 0, 1, 1, 0, 1, 1, 0, 1, 1, 0 }, gS.allStatsCnt);
                // The status bar groups the ten counters: error 2 = nf 1 + E 1, red 1 = Rlo,
                // yellow 1 = Yhi, green 2 = G 1 + dis 1, offline 0 = OLD.
                Assert.Equal(new[] { "0", "2", "1", "1", "2" }, new[] { "lblO", "lblE", "lblR", "lblY", "lblG" }.Select(n => Ctl<Label>(frm, n).Text));
                Assert.Equal(gS.stats[2].colBG, Ctl<Label>(frm, "lblR").BackColor);
                // Columns that change with the readings fit their content; the others keep their width.
                Assert.NotEqual(100, TgFolder.Lv(frm).Columns[6].Width);
                Assert.Equal(100, TgFolder.Lv(frm).Columns[1].Width);
                frm.Close();
            }
        }

        [Fact]
        public void HideGreenHidesGreenRowsAndRefreshBringsThemBack()
        {
            using (var tg = Sample())
            {
                // The filter keeps the Lab 1 and Lab 2 sensors (T-01, T-02, T-03, H-01). Hiding
                // green then drops T-01 from the list, yet allStatsCnt still counts it under G.
                tg.Params("LOCATION='Lab 1' or LOCATION='Lab 2'", hideGreen: true);
                var frm = Open();
                var gS = Ctl<GSTstov>(frm, "gS");
                Assert.Equal(new[] { "T-02", "T-03", "H-01" }, Column(frm, 1));
                Assert.Equal(1, gS.allStatsCnt[7]);

                // T-01 at 1.0 is above its -15 limit with a pass count, so it turns Yhi and
                // reappears. T-03 at 37.0 lies within 36..38, so it turns G and is hidden.
                tg.Tgc("T-01", dt + "1.0\t°C\t1/5+");
                tg.Tgc("T-03", dt + "37.0\t°C");
                frm.RefreshList();
                Assert.Equal(new[] { "Yhi", "Yhi", "E" }, Column(frm, 0));
                Assert.Equal(new[] { "T-01", "T-02", "H-01" }, Column(frm, 1));
                // T-03's row, now green, is read from the second list view lv1 and carries the new
                // reading.
                Assert.Equal("+37.0 °C", Ctl<ListView>(frm, "lv1").Items[0].SubItems[6].Text);
                // Rlo drops to 0 and Yhi rises to 2. G stays 1, since T-01 left it and T-03
                // joined. The filter excludes T-04 and T-05, so nf and dis are 0.
                Assert.Equal(new[] { 0, 0, 1, 0, 0, 2, 0, 1, 0, 0 }, gS.allStatsCnt);
                frm.Close();
            }
        }

        [Fact]
        public void ColumnClickSortsWithSecondaryOrderAndKeepsValues()
        {
            using (var tg = Sample())
            {
                // A '*' in label and location, and a negative value whose unit holds a digit.
                tg.Add("T*06", "Yard*1", "Flow", 0, -5, 5, dt + "-1.5\tm3");
                tg.Params();
                var frm = Open();
                ClickColumn(frm, 2);
                Assert.Equal("Location / Ascending", Ctl<Label>(frm, "lblSort").Text);
                // Location order runs Lab 1, Lab 2, Store, Yard*1. Within a location labels
                // ascend, so H-01 precedes T-03 and T-04 precedes T-05.
                Assert.Equal(new[] { "T-01", "T-02", "H-01", "T-03", "T-04", "T-05", "T*06" }, Column(frm, 1));
                Assert.Equal("Yard*1", Column(frm, 2)[6]);
                ClickColumn(frm, 2);
                Assert.Equal("Location / Descending", Ctl<Label>(frm, "lblSort").Text);
                // Equal locations stay in label order whichever way the column sorts.
                Assert.Equal(new[] { "T*06", "T-04", "T-05", "H-01", "T-03", "T-01", "T-02" }, Column(frm, 1));
                // Only the set of labels is checked after sorting by label, showing that "T*06"
                // keeps its '*'.
                ClickColumn(frm, 1);
                Assert.Equal(new[] { "H-01", "T*06", "T-01", "T-02", "T-03", "T-04", "T-05" }, Column(frm, 1).OrderBy(v => v, StringComparer.Ordinal));

                // Cell texts are compared as sorted sets of values, so sorting on column 6 and
                // refreshing must leave every value unchanged, including the negative one with a
                // digit in its unit.
                var values = Column(frm, 6).OrderBy(v => v).ToArray();
                ClickColumn(frm, 6);
                ClickColumn(frm, 6);
                Assert.Equal("<= currValue <= / Ascending", Ctl<Label>(frm, "lblSort").Text);
                Assert.Equal(values, Column(frm, 6).OrderBy(v => v));
                // RefreshList must keep the chosen sort column and direction rather than returning
                // to status order.
                frm.RefreshList();
                Assert.Equal("<= currValue <= / Ascending", Ctl<Label>(frm, "lblSort").Text);
                Assert.Equal(values, Column(frm, 6).OrderBy(v => v));
                frm.Close();
            }
        }

        [Fact]
        public void SummaryShowsCountsAndFollowsRefresh()
        {
            using (var tg = Sample())
            {
                tg.Params("LOCATION='Lab 1' or LOCATION='Lab 2'");
                var frm = Open();
                // Opening the summary sets the static hwndMySumm to its window handle, which is
                // why Params clears it first.
                Ctl<ToolStripMenuItem>(frm, "mnuSummary").PerformClick();
                Assert.NotEqual(IntPtr.Zero, GSTstov.hwndMySumm);
                var summ = Ctl<frmSummary>(frm, "frmSumm");
                Func<string[]> counts = () => Enumerable.Range(0, 10).Select(i => Ctl<Label>(summ, "lblCnt" + i).Text).ToArray();
                // With the filter, T-01 G, T-02 Yhi, T-03 Rlo and H-01 E fill four counters. The
                // two remaining sensors count as excluded, and the total covers all six sensors in
                // the scx file.
                Assert.Equal(new[] { "0", "0", "1", "0", "1", "1", "0", "1", "0", "0" }, counts());
                Assert.Equal("2", Ctl<Label>(summ, "lblExclCnt").Text);
                Assert.Equal("6", Ctl<Label>(summ, "lblTotScxCnt").Text);

                // H-01 at 45.0 lies within 30..60, so the open summary moves it from E to G (G
                // becomes 2) without being reopened.
                tg.Tgc("H-01", dt + "45.0\t%RH");
                frm.RefreshList();
                Assert.Equal(new[] { "0", "0", "0", "0", "1", "1", "0", "2", "0", "0" }, counts());
                summ.Close();
                // Closing the summary resets the handle to zero.
                Assert.Equal(IntPtr.Zero, GSTstov.hwndMySumm);
                frm.Close();
            }
        }

        [Fact]
        public void LayoutIsSavedOnCloseAndRestoredOnStart()
        {
            using (var tg = Sample())
            {
                // Params deletes stored values whose names start with "testLayout" before the
                // first window opens, so it starts from defaults.
                tg.Params(id: "testLayout");
                var frm = Open();
                var lv = TgFolder.Lv(frm);
                frm.Location = new Point(30, 40);
                frm.Size = new Size(900, 400);
                ClickColumn(frm, 2);
                ClickColumn(frm, 2);
                // Settings to be restored: bounds, Location descending, column 10 width, column 12
                // moved to the front, status bar hidden, and the summary left open.
                lv.Columns[10].Width = 150;
                lv.Columns[12].DisplayIndex = 0;
                Ctl<ToolStripMenuItem>(frm, "mnuStatBar").PerformClick();
                Ctl<ToolStripMenuItem>(frm, "mnuSummary").PerformClick();
                // Closing the main window saves the layout and also closes the summary, leaving
                // the handle at zero.
                frm.Close();
                Assert.Equal(IntPtr.Zero, GSTstov.hwndMySumm);

                frm = Open();
                lv = TgFolder.Lv(frm);
                Assert.Equal(new Rectangle(30, 40, 900, 400), frm.Bounds);
                Assert.Equal("Location / Descending", Ctl<Label>(frm, "lblSort").Text);
                Assert.Equal(150, lv.Columns[10].Width);
                // Moving column 12 to display index 0 shifts every other column one place right.
                Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 0 }, lv.Columns.Cast<ColumnHeader>().Select(c => c.DisplayIndex));
                Assert.False(Ctl<ToolStripMenuItem>(frm, "mnuStatBar").Checked);
                Assert.False(Ctl<Panel>(frm, "pnlStatBar").Visible);
                // The summary was open at close, so it opens again with the main window.
                Assert.NotEqual(IntPtr.Zero, GSTstov.hwndMySumm);
                frm.Close();
            }
        }
    }
}
