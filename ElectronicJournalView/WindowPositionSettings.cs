using System.Drawing;
using System.Windows.Forms;

namespace ElectronicJournalView
{
    /// <summary>
    /// Size, position and state of a window, kept in the XML settings of the window so that it
    /// opens again as it was closed.
    /// </summary>
    public class WindowPositionSettings
    {
        public int width;
        public int height;
        /// <summary>
        /// Null until the position was saved once; the window then keeps the position Windows
        /// gives it.
        /// </summary>
        public int? left = null;
        public int? top = null;
        public FormWindowState windowState = FormWindowState.Normal;

        /// <summary>
        /// Needed by the XML serialization.
        /// </summary>
        public WindowPositionSettings()
        {
        }

        public WindowPositionSettings(int width, int height, FormWindowState windowState)
        {
            this.width = width;
            this.height = height;
            this.windowState = windowState;
        }

        public void restorePositionSettings(Form form)
        {
            form.Size = new Size(width, height);
            if (left != null && top != null)
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(left.Value, top.Value);
            }
            // A window closed minimized opens normal, so it does not start out of sight.
            form.WindowState = (windowState == FormWindowState.Minimized) ? FormWindowState.Normal : windowState;
        }

        public void savePositionSettings(Form form)
        {
            // A maximized or minimized window keeps the bounds it has when it is restored.
            Rectangle bounds = (form.WindowState == FormWindowState.Normal) ? form.Bounds : form.RestoreBounds;
            width = bounds.Width;
            height = bounds.Height;
            left = bounds.Left;
            top = bounds.Top;
            windowState = form.WindowState;
        }
    }
}
