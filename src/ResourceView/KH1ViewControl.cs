using System.Windows.Forms;

namespace ResourceView
{
    /// <summary>Resource view shown in the リソース frame; the engine fills it.</summary>
    public class KH1ViewControl : UserControl
    {
    }
}
