/*
 * Adds its own factory to the base form. createInstance builds a KH1SimpleForm only when no form
 * exists yet; otherwise it returns the existing instance, whatever its type. Disposal adds nothing
 * and defers to the base.
 */
using System;
using System.Windows.Forms;
using AxaFormBase;

namespace KH1Form
{
    public class KH1SimpleForm : AxaFormBase.BaseSimpleForm
    {
        unsafe
        public KH1SimpleForm(Ixnezo.AppInterface* _app, String title)
            : base(_app, title)
        {
        }
        unsafe
        new public static AxaFormBase.BaseSimpleForm createInstance(Ixnezo.AppInterface* _app, String title)
        {
            // The base constructor already stores the new form in theInstance; this assignment
            // stores the same object again.
            if (AxaFormBase.BaseSimpleForm.theInstance == null) AxaFormBase.BaseSimpleForm.theInstance = new KH1SimpleForm(_app, title);
            return AxaFormBase.BaseSimpleForm.theInstance;
        }

        /// <summary>
        ///	使用中のリソースをすべてクリーンアップします。
        /// </summary>
        unsafe
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }
    }
}
