using System;
using System.Drawing;
using System.Windows.Forms;

namespace AxaForm
{
    /// <summary>
    /// Base debug window: a menu strip, the derived form's ExtraMenu under it and a dock panel
    /// filling the rest. The app is told the dock panel's size on every resize and tears its
    /// devices down once when the window closes.
    /// </summary>
    public class BaseForm : Form
    {
        protected DockPanelManager.DockPanelEx dockPanelEx1;
        private MenuStrip menuStrip1;

        /// <summary>The derived form's menu strip, shown between menuStrip1 and the dock panel.</summary>
        protected MenuStrip ExtraMenu { get; set; }

        public BaseForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.dockPanelEx1 = new DockPanelManager.DockPanelEx();
            this.menuStrip1 = new MenuStrip();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dockPanelEx1
            // 
            this.dockPanelEx1.Dock = DockStyle.Fill;
            this.dockPanelEx1.Name = "dockPanelEx1";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Name = "menuStrip1";
            // 
            // BaseForm
            // 
            this.Controls.Add(this.dockPanelEx1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "BaseForm";
            this.Resize += new EventHandler(this.BaseForm_Resize);
            this.FormClosed += new FormClosedEventHandler(this.BaseForm_FormClosed);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>Makes the area under the menus width x height.</summary>
        protected void resizeWindow(int width, int height)
        {
            this.ClientSize = new Size(width, height + this.menuStrip1.Height + this.ExtraMenu.Height);
        }

        protected virtual void destroyDevices()
        {
        }

        protected virtual void resizeApp(int width, int height)
        {
        }

        private void BaseForm_Resize(object sender, EventArgs e)
        {
            resizeApp(this.dockPanelEx1.Width, this.dockPanelEx1.Height);
        }

        private void BaseForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            destroyDevices();
        }
    }
}
