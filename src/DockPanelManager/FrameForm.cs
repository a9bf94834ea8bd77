using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DockPanelManager
{
    /// <summary>A dock frame whose ContentPanel fills it.</summary>
    public class FrameForm : DockContent
    {
        private Control contentPanel;

        public Control ContentPanel
        {
            get { return contentPanel; }
            set
            {
                // Null throws at the Dock assignment; a later value is added while the earlier
                // control stays in Controls.
                contentPanel = value;
                contentPanel.Dock = DockStyle.Fill;
                this.Controls.Add(contentPanel);
            }
        }

        public Size OriginalSize { get; set; }
    }
}
