using System.Windows.Forms;

namespace ImgView
{
    /// <summary>Texture view shown in the テクスチャ frame; the engine draws into it.</summary>
    public class ImgView2 : UserControl
    {
    }
}
