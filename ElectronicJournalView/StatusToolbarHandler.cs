/*
 * Shows a window's state in its status strip as a translated text and a marquee progress bar that
 * is visible only while the window is busy. The three public methods differ only in the text and
 * the busy flag they pass to setStatus.
 */
using System.Windows.Forms;

namespace ElectronicJournalView
{
    /// <summary>
    /// Shows in a window's status strip what the window is doing: a status text, and a running
    /// progress bar while data is loaded or exported.
    /// </summary>
    class StatusToolbarHandler
    {
        private readonly ToolStripProgressBar progressBar;
        private readonly ToolStripStatusLabel statusLabel;

        private class Trans : QTranslator.Translator
        {
            public enum TX
            {
                ready,
                loading,
                exporting
            }

            public static void init()
            {
                setDefaultLanguageKey<TX>("en");
                setDefault(TX.ready, "Ready", true);
                setDefault(TX.loading, "Loading data...", true);
                setDefault(TX.exporting, "Exporting data...", true);
            }
        }

        public StatusToolbarHandler(ToolStripProgressBar progressBar, ToolStripStatusLabel statusLabel)
        {
            this.progressBar = progressBar;
            this.statusLabel = statusLabel;
            // The marquee runs without a fill level, so a change of state only has to toggle the
            // bar's visibility.
            progressBar.Style = ProgressBarStyle.Marquee;
            // Starting in the ready state replaces whatever text the label showed before.
            setReady();
        }

        public void setReady()
        {
            setStatus(Trans.TX.ready, false);
        }

        public void setLoading()
        {
            setStatus(Trans.TX.loading, true);
        }

        public void setExporting()
        {
            setStatus(Trans.TX.exporting, true);
        }

        private void setStatus(Trans.TX text, bool busy)
        {
            // The translated text is fetched again on each call rather than kept in a field.
            statusLabel.Text = Trans.get(text);
            progressBar.Visible = busy;
        }
    }
}
