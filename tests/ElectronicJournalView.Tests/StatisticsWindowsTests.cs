using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QTranslator;
using Xunit;
using ZedGraph;
using static ElectronicJournalView.ElectronicJournalConverter;

namespace ElectronicJournalView.Tests
{
    /// <summary>
    /// The two statistics windows on a small database made from journal lines as the import makes
    /// it. They follow the main window's filter and language through its static events.
    /// </summary>
    public class StatisticsWindowsTests : IDisposable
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

        private readonly SynchronizationContext oldContext = SynchronizationContext.Current;
        private readonly SQLiteConnection connection = DbHelper.openDbConnection(Path.Combine(Dialogs.newTempFolder(), "journal.db"));

        public StatisticsWindowsTests()
        {
            // The background reads report back through the Windows Forms message loop.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            List<EJournalElement> record = new List<EJournalElement>();
            foreach (string line in JOURNAL_LINES)
            {
                EJournalElement element;
                Assert.True(convertEJournalLineToDiscreteValues(line, "SN1", 0, ".", ",", RegisterDateFormat.dd_mm_yyyy, RegisterTimeFormat.hh_mm_ss, out element));
                record.Add(element);
            }
            DbHelper.putRecordIntoDb(connection, record, false);
        }

        public void Dispose()
        {
            connection.Close();
            Translator.reset();
            SynchronizationContext.SetSynchronizationContext(oldContext);
        }

        [Fact]
        public void TopsFlopsFormShowsTheTopArticlesPerDayAndFollowsFilterAndLanguage()
        {
            TopsFlopsForm.TopsFlopsStatisticsWindowProfiles profiles = new TopsFlopsForm.TopsFlopsStatisticsWindowProfiles();
            profiles.changeOrUpdateProfile("test");
            using (TopsFlopsForm form = new TopsFlopsForm(connection, null, true, profiles))
            {
                form.Show();
                // Cola and Water sold five each, Bakery two, over the two days that the guessed
                // time index DAY gives.
                Assert.Equal(new[] { "Cola (Art. 5): 3 2", "Water (Art. 7): 1 4", "Bakery (Dep. 2): 2 0" }, waitForCurves(form));
                Assert.Equal(new[] { "2020-01-02", "2020-01-03" }, ((ZedGraphControl)Dialogs.find(form, "zedGraphControl")).GraphPane.XAxis.Scale.TextLabels);

                ((ComboBox)Dialogs.find(form, "topOrFlopComboBox")).SelectedIndex = (int)TopOrFlop.FLOP;
                ((ComboBox)Dialogs.find(form, "quantityOrAmountComboBox")).SelectedIndex = (int)QuantityOrAmount.AMOUNT;
                Assert.Equal(new[] { "Water (Art. 7): 1 4", "Bakery (Dep. 2): 6 0", "Cola (Art. 5): 7.5 5" }, waitForCurves(form));

                mainWindowEvent<MainWindow.DataUpdate>("dataUpdate")(connection, "ReceiptNumber == 3", true);
                Assert.Equal(new[] { "Water (Art. 7): 4", "Cola (Art. 5): 5" }, waitForCurves(form));

                switchLanguage("ElectronicJournalView.TopsFlopsForm+Trans+TX", "topsAndFlops", "Tops und Flops");
                Assert.Equal("Tops und Flops", form.Text);

                // Without invoices only, cancelled receipts would count as sales: nothing is shown.
                mainWindowEvent<MainWindow.DataUpdate>("dataUpdate")(connection, null, false);
                Assert.Empty(((ZedGraphControl)Dialogs.find(form, "zedGraphControl")).MasterPane.PaneList);
                Assert.True(Dialogs.find(form, "noGraphicsLabel").Visible);
            }
        }

        [Fact]
        public void ReceiptCountStatisticsFormCountsReceiptsPerDayAndFollowsFilterAndLanguage()
        {
            ReceiptCountStatisticsForm.ReceiptCountStatisticsWindowProfiles profiles = new ReceiptCountStatisticsForm.ReceiptCountStatisticsWindowProfiles();
            profiles.changeOrUpdateProfile("test");
            using (ReceiptCountStatisticsForm form = new ReceiptCountStatisticsForm(connection, null, true, profiles))
            {
                form.Show();
                Assert.Equal(new[] { "Average Quantity per Receipt: 3 6", "Average Amount per Receipt: 7.25 9", "Receipt Count: 2 1", "Quantity Count: 6 6", "Amount Count: 14.5 9" }, waitForCurves(form));

                mainWindowEvent<MainWindow.DataUpdate>("dataUpdate")(connection, "ReceiptNumber == 3", true);
                Assert.Contains("Receipt Count: 1", waitForCurves(form));

                switchLanguage("ElectronicJournalView.ReceiptCountStatisticsForm+Trans+TX", "receiptCountStatistics", "Bonanzahl-Statistik");
                Assert.Equal("Bonanzahl-Statistik", form.Text);
            }
        }

        [Fact]
        public void AbsoluteTimeStepsAreLabelledToTheSecondAndEqualTopsFlopsRecordsHashAlike()
        {
            DateTimeObject step = DateTimeObjectFactory.createNewDateTimeObject(new DateTime(2020, 1, 2, 10, 0, 0));
            Assert.NotEqual(step.ToString(), step.increasedByOneValue().ToString());

            // The same article read twice, as two queries build it.
            Func<TopsFlops> read = () => new TopsFlops(5, null, "Cola").addEntry(step, 3, 7.5).addEntry(step.increasedByOneValue(), 2, 5);
            Assert.Contains(read(), new HashSet<TopsFlops> { read() });
        }

        /// <summary>
        /// The delegate behind one of the main window's static events, to raise it as the main
        /// window does.
        /// </summary>
        private static T mainWindowEvent<T>(string field)
        {
            return (T)typeof(MainWindow).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        /// <summary>
        /// Loads a German text for one key, switches to German and tells the windows, as the main
        /// window's language button does.
        /// </summary>
        private static void switchLanguage(string type, string key, string german)
        {
            string file = Path.Combine(Dialogs.newTempFolder(), "dictionary.xml");
            File.WriteAllText(file, "<dict><object name=\"" + type + "\"><text key=\"" + key + "\"><lang key=\"de\">" + german + "</lang></text></object></dict>");
            Translator.loadFromFile(file);
            Translator.setLanguageKey("de");
            mainWindowEvent<MainWindow.LanguageUpdate>("languageUpdate")();
        }

        /// <summary>
        /// Waits for the background read to finish and the chart to be drawn and returns each
        /// curve as "label: values".
        /// </summary>
        private static string[] waitForCurves(Form form)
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
