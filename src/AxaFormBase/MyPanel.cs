using System.Windows.Forms;

namespace AxaFormBase
{
    public class MyPanel : Panel
    {
    }
}
