using System.Windows.Forms;

namespace Ixnezo
{
    class ShowEndMessage
    {
        Form pform;

        public void StartThread(string message)
        {
            // The form is created and pumped on this new thread, so everything touching pform must
            // run on it; closing it from another thread would be a cross-thread call.
            System.Threading.Thread t = new System.Threading.Thread(ShowMessage);
            t.Start(message);
        }

        public void ShowMessage(object parameter)
        {
            string message = (string)parameter;
            pform = new Form();
            pform.MinimizeBox = false;
            pform.MaximizeBox = false;
            pform.StartPosition = FormStartPosition.CenterScreen;
            pform.ShowIcon = false;
            pform.ShowInTaskbar = false;
            pform.AutoSize = true;
            pform.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            pform.Text = new string(Module1.azv);
            Label l = new Label();
            l.Dock = DockStyle.Fill;
            l.Text = message;
            l.AutoSize = true;
            pform.Controls.Add(l);
            pform.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            pform.Show();
            unsafe
            {
                // If Module1.bad is already true, the form is shown but never closed here.
                if (Module1.bad == false)
                {
                    // Without a message loop on this thread the form would not paint or respond;
                    // DoEvents keeps it alive while polling Module1.bad.
                    while (true)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        if (Module1.bad)
                        {
                            pform.Close();
                            break;
                        }
                    }
                }
            }
        }
    }
}
