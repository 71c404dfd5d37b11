using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElectronicJournalView
{
    /// <summary>
    /// The start screen with product name and version, shown while the main window loads its
    /// configuration and database.
    /// </summary>
    public class Splash : Form
    {
        private static Splash splash = null;

        private Splash()
        {
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.Font = new Font(FontFamily.GenericSansSerif, 14F, FontStyle.Bold);
            label.Text = AppInfo.AssemblyProduct + "\n" + AppInfo.VersionMajorMinorRevisionAddOnString + "\n\n...";
            label.TextAlign = ContentAlignment.MiddleCenter;
            this.Controls.Add(label);
            this.BackColor = Color.White;
            this.ClientSize = new Size(360, 180);
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
        }

        /// <summary>
        /// Shows the start screen; it is painted at once, before the main window is built.
        /// </summary>
        public static void show()
        {
            if (splash == null || splash.IsDisposed)
                splash = new Splash();
            splash.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// Closes the start screen, if it is open, and brings the given window to the front.
        /// </summary>
        public static void hide(Form form)
        {
            if (splash == null)
                return;
            splash.Close();
            splash = null;
            if (form != null && form.Visible)
                form.Activate();
        }
    }
}
