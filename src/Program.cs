using System;
using System.Windows.Forms;

namespace Ixnezo
{
    static class Program
    {
        /// <summary>
        /// Opens the game window, or the debug window when one argument is given. After it has
        /// closed the end message shows until the engine has finished.
        /// </summary>
        [STAThread]
        static unsafe void Main(string[] args)
        {
            AppInterface app = new AppInterface();
            Application.EnableVisualStyles();
            Form form;
            if (args.Length == 1)
            {
                form = KH1Form.KH1Form.createInstance(&app);
            }
            else
            {
                form = KH1Form.KH1SimpleForm.createInstance(&app, new string(Module1.azv));
            }
            Application.Run(form);
            new ShowEndMessage().StartThread("終了しています。しばらくお待ちください。");
            Module1.bad = true;
        }
    }
}
