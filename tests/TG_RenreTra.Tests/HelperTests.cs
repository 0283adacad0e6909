/*
 * Each test drives one shared helper directly, without the main form. The grid and bitmap tests
 * build real WinForms and GDI+ objects because the helpers work on them. The scx test writes
 * through one clsSCX and reads the file back through another.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TG_RenreTra.Tests
{
    /// <summary>The shared helpers GST, GSTgraph and clsSCX on their own.</summary>
    public class HelperTests
    {
        [Fact]
        public void GridSelectionIsRestoredByItsKeyColumn()
        {
            using (var frm = new Form())
            {
                // With AllowUserToAddRows off, Rows holds just the four keyed rows and no new-row
                // line.
                var dgv = new DataGridView { Parent = frm, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AllowUserToAddRows = false };
                dgv.Columns.Add("a", "a");
                dgv.Columns.Add("b", "b");
                dgv.Columns.Add("key", "key");
                foreach (string k in new[] { "k1", "k2", "k3", "k4" })
                    dgv.Rows.Add("a", "b", k);
                frm.Show();
                dgv.CurrentCell = dgv.Rows[2].Cells[0];
                // The selection is saved by the texts of column 2, here the row keyed k3.
                var sel = GST.savSelectedRowsText(dgv, 2);

                // Refreshed: the rows come again, in another order.
                dgv.Rows.Clear();
                foreach (string k in new[] { "k4", "k3", "k2", "k1" })
                    dgv.Rows.Add("a", "b", k);
                // k3 now sits at index 1, so a restore by row index would pick k2; the key text
                // must lead it back.
                GST.restoreSelectedRowsText(ref dgv, sel, 2);
                Assert.Equal("k3", dgv.CurrentRow.Cells[2].Value);
                Assert.Equal(new object[] { "k3" }, dgv.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value));
            }
        }

        [Fact]
        public void NameOutputKeepsALastLineWithoutSeparator()
        {
            // No assertion: the test passes when rendering a text whose last line "cd" lacks the
            // separator does not throw.
            using (var bmp = new Bitmap(400, 100))
            using (var g = Graphics.FromImage(bmp))
                new GSTgraph().RenderOneFont(g, "ab\ncd", 0, 0, 400, 40, separator: ",");
        }

        [Fact]
        public void ButtonImageIs48PxAt96Dpi()
        {
            using (var frm = new Form { AutoScaleDimensions = new SizeF(96F, 96F) })
            using (var img = new Bitmap(48, 48))
            {
                img.SetResolution(96F, 96F);   // a new bitmap has none under Mono
                Assert.Equal(new Size(48, 48), GSTgraph.Resize48pxImageDpiDependent(frm, img).Size);
            }
        }

        [Fact]
        public void WriteAllLeavesNoRemovedSensorBehind()
        {
            using (var tg = new TgFolder())
            {
                tg.Add("S-1", "Lab", "", 0, 0, 10);
                tg.Add("S-2", "Lab", "", 0, 0, 10);
                tg.Scx.allSensors.Remove("S-2");
                // WriteAll returns an empty text on success, as ReadAll does below.
                Assert.Equal(string.Empty, tg.Scx.WriteAll());

                // A new clsSCX on the same file makes the check read what was written rather than
                // the object in memory.
                var scx = new clsSCX(Path.Combine(tg.CfgDir, "TGuard.scx"));
                Assert.Equal(string.Empty, scx.ReadAll());
                Assert.Equal(new[] { "S-1" }, scx.allSensors.Keys);
            }
        }
    }
}
