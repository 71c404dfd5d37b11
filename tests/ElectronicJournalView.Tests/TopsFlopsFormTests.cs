using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZedGraph;
using static ElectronicJournalView.ElectronicJournalConverter;

namespace ElectronicJournalView.Tests
{
    /// <summary>
    /// The Tops/Flops window on a small database made from journal lines, as the import makes it.
    /// </summary>
    public class TopsFlopsFormTests
    {
        /// <summary>
        /// Journal lines (type 103) of three receipts on two days: articles 5 (Cola) and 7 (Water)
        /// and department 2 (Bakery).
        /// </summary>
        private static readonly string[] JOURNAL_LINES = {
            "103;1;1;02-01-2020;10:00:00;1;;;;;1;10000;5;\"Cola\";3;7.50",
            "103;2;1;02-01-2020;10:00:00;1;;;;;1;10000;7;\"Water\";1;1.00",
            "103;3;1;02-01-2020;11:00:00;2;;;;;1;5000;2;\"Bakery\";2;6.00",
            "103;4;1;03-01-2020;12:00:00;3;;;;;1;10000;5;\"Cola\";2;5.00",
            "103;5;1;03-01-2020;12:00:00;3;;;;;1;10000;7;\"Water\";4;4.00",
        };

        [Fact]
        public void ShowsTheTopArticlesPerDayAndFollowsANewFilter()
        {
            SynchronizationContext oldContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            SQLiteConnection connection = DbHelper.openDbConnection(Path.Combine(Dialogs.newTempFolder(), "journal.db"));
            try
            {
                List<EJournalElement> record = new List<EJournalElement>();
                foreach (string line in JOURNAL_LINES)
                {
                    EJournalElement element;
                    Assert.True(convertEJournalLineToDiscreteValues(line, "SN1", 0, ".", ",", RegisterDateFormat.dd_mm_yyyy, RegisterTimeFormat.hh_mm_ss, out element));
                    record.Add(element);
                }
                DbHelper.putRecordIntoDb(connection, record, false);

                TopsFlopsForm.TopsFlopsStatisticsWindowProfiles profiles = new TopsFlopsForm.TopsFlopsStatisticsWindowProfiles();
                profiles.changeOrUpdateProfile("test");
                using (TopsFlopsForm form = new TopsFlopsForm(connection, null, true, profiles))
                {
                    form.Show();
                    // Cola and Water sold five each by quantity, Bakery two, over the two days that the guessed time index DAY gives.
                    Assert.Equal(new[] { "Cola (Art. 5): 3 2", "Water (Art. 7): 1 4", "Bakery (Dep. 2): 2 0" }, waitForCurves(form));
                    Assert.Equal(new[] { "2020-01-02", "2020-01-03" }, ((ZedGraphControl)Dialogs.find(form, "zedGraphControl")).GraphPane.XAxis.Scale.TextLabels);

                    ((ComboBox)Dialogs.find(form, "topOrFlopComboBox")).SelectedIndex = (int)TopOrFlop.FLOP;
                    ((ComboBox)Dialogs.find(form, "quantityOrAmountComboBox")).SelectedIndex = (int)QuantityOrAmount.AMOUNT;
                    Assert.Equal(new[] { "Water (Art. 7): 1 4", "Bakery (Dep. 2): 6 0", "Cola (Art. 5): 7.5 5" }, waitForCurves(form));

                    // The main window tells its open windows about a new filter.
                    MainWindow.DataUpdate dataUpdate = (MainWindow.DataUpdate)typeof(MainWindow).GetField("dataUpdate", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                    dataUpdate(connection, "ReceiptNumber == 3", true);
                    Assert.Equal(new[] { "Water (Art. 7): 4", "Cola (Art. 5): 5" }, waitForCurves(form));

                    // Without invoices only, cancelled receipts would count as sales: nothing is shown.
                    dataUpdate(connection, null, false);
                    Assert.Empty(((ZedGraphControl)Dialogs.find(form, "zedGraphControl")).MasterPane.PaneList);
                    Assert.True(Dialogs.find(form, "noGraphicsLabel").Visible);
                }
            }
            finally
            {
                connection.Close();
                SynchronizationContext.SetSynchronizationContext(oldContext);
            }
        }

        /// <summary>
        /// Waits for the background read to finish and the chart to be drawn and returns each
        /// curve as "label: values".
        /// </summary>
        private static string[] waitForCurves(TopsFlopsForm form)
        {
            ToolStripStatusLabel status = ((StatusStrip)Dialogs.find(form, "statusStrip")).Items.OfType<ToolStripStatusLabel>().Single();
            ZedGraphControl chart = (ZedGraphControl)Dialogs.find(form, "zedGraphControl");
            DateTime timeout = DateTime.Now.AddSeconds(20);
            do
            {
                Application.DoEvents();
                Thread.Sleep(20);
            } while ((status.Text != "Ready" || chart.MasterPane.PaneList.Count == 0) && DateTime.Now < timeout);
            return chart.GraphPane.CurveList
                .Select(curve => curve.Label.Text + ": " + string.Join(" ", Enumerable.Range(0, curve.Points.Count).Select(i => curve.Points[i].Y)))
                .ToArray();
        }
    }
}
