using System;
using System.Drawing;
using System.Windows.Forms;

namespace BriteDor.GUIElements
{
    /// <summary>
    /// Centres the next dialog (such as a message box) that opens while this object lives on the
    /// owner form. Create it right before the dialog is shown and dispose it after.
    /// </summary>
    public class CenterWinDialog : IDisposable
    {
        private readonly Form owner;
        private bool disposed = false;

        public CenterWinDialog(Form owner)
        {
            this.owner = owner;
            // The dialog exists only once its modal loop runs, so the search is posted to the
            // message queue and runs inside that loop.
            if (owner.IsHandleCreated)
                owner.BeginInvoke(new MethodInvoker(findDialog));
        }

        private void findDialog()
        {
            if (disposed)
                return;
            foreach (Form form in Application.OpenForms)
            {
                if (form != owner && form.Modal && form.Visible)
                {
                    Rectangle ownerBounds = owner.Bounds;
                    form.Location = new Point(ownerBounds.Left + (ownerBounds.Width - form.Width) / 2,
                                              ownerBounds.Top + (ownerBounds.Height - form.Height) / 2);
                    return;
                }
            }
            // Not open yet: look again once the queue has been worked off.
            owner.BeginInvoke(new MethodInvoker(findDialog));
        }

        public void Dispose()
        {
            disposed = true;
        }
    }
}
