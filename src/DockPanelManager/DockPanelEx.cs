using System.Collections.Generic;
using WeifenLuo.WinFormsUI.Docking;

namespace DockPanelManager
{
    /// <summary>
    /// Dock panel that attaches the frames of FormList to itself when it is first shown; each
    /// frame keeps the hidden state its form gave it.
    /// </summary>
    public class DockPanelEx : DockPanel
    {
        public List<FrameForm> FormList { get; } = new List<FrameForm>();

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            foreach (FrameForm frame in FormList)
            {
                frame.DockPanel = this;
            }
        }
    }
}
