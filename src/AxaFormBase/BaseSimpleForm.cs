/*
 * Hosts the native application's window. The form keeps one shared instance, passes resize, focus
 * and close events on to KH1View calls, and hides and clips the cursor over the fill-docked panel.
 * Minimizing or asking to close pauses audio through suspend, and resume undoes the pause unless a
 * close prompt is pending. A close requested from any thread sets appClosed and starts timer1,
 * whose tick closes the form on the UI thread without the confirmation prompt. While the form is
 * maximized, pointing into the main panel removes the border and pointing at the top-right strip
 * brings it back.
 */
#define TRACE
using System;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;

namespace AxaFormBase
{
    public partial class BaseSimpleForm : Form
    {
        /// <summary>
        /// Native application handle from the constructor; it is passed to AXA_CheckAppIsProcessing
        /// when the user closes the window.
        /// </summary>
        protected unsafe Ixnezo.AppInterface* app;
        protected bool appClosed;   // アプリケーションが閉じられている
        /// <summary>
        /// Set once a close goes ahead; after that ExitApplication does nothing.
        /// </summary>
        protected bool myFormClosed;
        protected bool borderlessFlg;
        /// <summary>
        /// When true, OnResize returns at once, so suspend, resume and re-clipping are all skipped.
        /// </summary>
        protected bool ignoreOnResize;
        /// <summary>
        /// Records whether the cursor is clipped, so that a resize can clip it again to the new
        /// client area.
        /// </summary>
        protected bool isClip;
        /// <summary>
        /// Number of Cursor.Hide calls not yet balanced by Cursor.Show; hideCursor shows the cursor
        /// that many times to bring it back.
        /// </summary>
        protected int hideCount;
        /// <summary>
        /// While true, hideCursor(true) does not hide the cursor and instead shows any outstanding
        /// hides.
        /// </summary>
        protected bool isOverlayRunning;
        /// <summary>
        /// True between suspend and the next effective resume, so the vsync switch in suspend runs
        /// only once per pause.
        /// </summary>
        protected bool suspendFlg;
        /// <summary>
        /// Set while the close prompt is open, so resume leaves audio paused until the prompt is
        /// answered.
        /// </summary>
        protected bool forceSuspending;
        /// <summary>
        /// Client size read by InitializeComponent, which also places panel1 at this width minus
        /// 200 (800 - 200 = 600).
        /// </summary>
        protected Size initialSize;
        /// <summary>
        /// Border style last chosen for the maximized window: None after the pointer enters the
        /// main panel, Sizable after it enters panel1.
        /// </summary>
        protected FormBorderStyle borderlessBorderStyle;

        private System.ComponentModel.IContainer components;

        private int nestLevel;
        private int onResizeCount;
        /// <summary>
        /// The one form per process; the constructor assigns it, so createInstance builds at most
        /// one form.
        /// </summary>
        protected static BaseSimpleForm theInstance = null;

        /// <summary>
        /// initialSize must be set before InitializeComponent, which reads it.
        /// borderlessBorderStyle is read after that call, so it starts as the designer's border
        /// style.
        /// </summary>
        unsafe
        public BaseSimpleForm(Ixnezo.AppInterface* _app, String title)
        {
            app = _app;
            theInstance = this;
            initialSize = new Size(800, 600);
            InitializeComponent();
            borderlessBorderStyle = this.FormBorderStyle;
            this.Text = title;
            this.Resize += new EventHandler(this.OnResizeWrapper);
            this.ResizeBegin += new EventHandler(this.OnResizeBegin);
            this.ResizeEnd += new EventHandler(this.OnResizeEnd);
            this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
            this.Activated += new EventHandler(this.OnActivated);
            this.Deactivate += new EventHandler(this.OnDeactivate);
            this.Move += new EventHandler(this.OnMove);
            this.MouseEnter += new EventHandler(this.OnMouseEnter);
            this.MouseLeave += new EventHandler(this.OnMouseLeave);
            this.MouseDown += new MouseEventHandler(this.OnMouseDown);
            this.MouseUp += new MouseEventHandler(this.OnMouseUp);
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
        }

        /// <summary>
        ///	使用中のリソースをすべてクリーンアップします。
        /// </summary>
        unsafe
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // timer1 belongs to components and is disposed here; the finally makes sure the
                // base Form is disposed even if this throws.
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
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
        /// <summary>
        /// Assigns the client size only when it differs, so setting the same size again does not
        /// raise another Resize.
        /// </summary>
        unsafe protected void resizeMainPanel(int width, int height)
        {
            Size newSize = new Size(width, height);
            Size actualSize = this.ClientSize;
            trace("============================resizeMainPanel" + " ClientSize=" + actualSize + " newSize=" + newSize);
            if (this.ClientSize != newSize)
            {
                this.ClientSize = newSize;
            }
        }

        /// <summary>
        /// The body is empty. Because TRACE is defined at the top, calls are still compiled and
        /// still build their message strings.
        /// </summary>
        [Conditional("TRACE")]
        protected void trace(String s)
        {
        }
        protected delegate void AppCloseDelegate();

        /// <summary>
        /// Returns the existing instance if there is one. Otherwise the constructor itself stores
        /// the new form in theInstance, which is why the result of new is not assigned.
        /// </summary>
        unsafe
        public static BaseSimpleForm createInstance(Ixnezo.AppInterface* _app, String title)
        {
            if (theInstance == null) new BaseSimpleForm(_app, title);
            return theInstance;
        }
        /// <summary>
        /// May be called from any thread. Off the form's thread, Invoke runs exitApplication on
        /// that thread and waits for it to finish. Does nothing if no form exists or the form has
        /// already closed.
        /// </summary>
        unsafe
        public static void ExitApplication()
        {
            if (theInstance != null && !theInstance.myFormClosed)
            {
                if (theInstance.InvokeRequired)
                {
                    AppCloseDelegate d = new AppCloseDelegate(theInstance.exitApplication);
                    theInstance.Invoke(d);
                }
                else
                {
                    theInstance.exitApplication();
                }
            }
        }
        /// <summary>
        /// Marks the close as driven by the application, so OnFormClosing skips the busy check and
        /// the prompt; Close itself runs later from timer1's tick.
        /// </summary>
        unsafe
        private void exitApplication()
        {
            this.appClosed = true;
            timer1.Start();
        }

        #region Windows フォーム デザイナで生成されたコード 
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Red 200x50 strip anchored to the top right. It is added to Controls before the
        /// fill-docked panel, so it stays in front of that panel.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Fills the client area. Entering it hides the cursor when the form is active, and
        /// clicking it clips and hides the cursor.
        /// </summary>
        private System.Windows.Forms.Panel noMouseCursorPanel;

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。この部分をエディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new MyPanel();
            this.noMouseCursorPanel = new MyPanel();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.Red;
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Size = new System.Drawing.Size(200, 50);
            this.panel1.Location = new System.Drawing.Point(this.initialSize.Width - 200, 0);
            this.panel1.MouseEnter += new System.EventHandler(this.panel1_MouseEnter);
            this.panel1.MouseLeave += new System.EventHandler(this.panel1_MouseLeave);

            // 
            // noMouseCursorPanel
            // 
            this.noMouseCursorPanel.Dock = DockStyle.Fill;

            this.noMouseCursorPanel.BackColor = Color.Blue;
            this.noMouseCursorPanel.MouseEnter += new EventHandler(noMouse_MouseEnter);
            this.noMouseCursorPanel.MouseLeave += new EventHandler(noMouse_MouseLeave);
            this.noMouseCursorPanel.MouseDown += new MouseEventHandler(noMouse_OnMouseDown);
            // 
            // BaseSimpleForm
            // 
            this.ClientSize = this.initialSize;
            this.BackColor = Color.Black;
            this.Padding = new System.Windows.Forms.Padding(20);  // とりあえず
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.noMouseCursorPanel);
            this.ResumeLayout(false);

        }
        #endregion

        private void OnResizeBegin(System.Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Minimizing pauses audio, restoring resumes it; a running clip follows the new client
        /// area.
        /// </summary>
        unsafe
        private void OnResize(System.Object sender, EventArgs e)
        {
            if (ignoreOnResize)
            {
                return;
            }
            // A minimized window pauses. Any other state after a pause resumes, so restoring or
            // maximizing undoes a minimize.
            if (this.WindowState == FormWindowState.Minimized)
            {
                suspend();
            }
            else if (suspendFlg)
            {
                resume();
            }
            // Clips again so the clip rectangle follows the new client area and position.
            if (isClip)
            {
                clipCursor(true);
            }
        }

        /// <summary>
        /// This is the handler actually registered for Resize; it indents the trace output around
        /// OnResize.
        /// </summary>
        private void OnResizeWrapper(System.Object sender, EventArgs e)
        {
            trace("======================onResize start");
            Trace.Indent();
            this.OnResize(sender, e);
            Trace.Unindent();
            trace("======================onResize end");
        }

        /// <summary>
        /// After a drag-resize ends, passes the new client size to the native window size unless
        /// AXA_PrepareFullscreenRendering returns 1.
        /// </summary>
        unsafe
        private void OnResizeEnd(System.Object sender, EventArgs e)
        {
            Size actualSize = this.Size;
            Size actualClient = this.ClientSize;
            trace("============================onResizeEnd" + "    ClientSize=" + actualClient + " Size=" + actualSize);

            if (KH1View.AXA_PrepareFullscreenRendering() != 1)
            {
                KH1View.AXA_SetWindowSize(this.ClientSize.Width, this.ClientSize.Height);
            }

        }


        /// <summary>
        /// Only a close started by the user and not by ExitApplication is checked. It is refused
        /// while AXA_CheckAppIsProcessing returns nonzero; otherwise audio is paused while
        /// AXA_ConfirmClose asks, and a Cancel answer keeps the form open. Any close that is not
        /// cancelled marks the form closed and cleans up the renderer and sound.
        /// </summary>
        unsafe
        private void OnFormClosing(System.Object sender, FormClosingEventArgs e)
        {
            if (!appClosed && e.CloseReason == CloseReason.UserClosing)
            {
                if (KH1View.AXA_CheckAppIsProcessing(app) != 0)
                {
                    e.Cancel = true;    // Cancel Close
                }
                else
                {
                    // override suspend/resume
                    forceSuspending = true;
                    suspend();

                    DialogResult dr = KH1View.AXA_ConfirmClose(theInstance);
                    if (dr == DialogResult.Cancel)
                    {
                        e.Cancel = true;    // Cancel Close
                    }

                    // forceSuspending must be cleared before this resume, or resume would return
                    // early and audio would stay paused.
                    forceSuspending = false;
                    resume();
                }
            }
            if (!e.Cancel)
            {
                myFormClosed = true;
                KH1View.AXA_cleanupRenderer();
                KH1View.AXA_cleanupSound();
            }
        }

        /// <summary>
        /// Hides the top-right strip whenever the form gains focus; OnDeactivate shows it again.
        /// </summary>
        private void OnActivated(System.Object sender, EventArgs e)
        {
            this.panel1.Hide();
        }
        /// <summary>
        /// Losing focus lifts the clip, shows the cursor again and shows panel1.
        /// </summary>
        unsafe
        private void OnDeactivate(System.Object sender, EventArgs e)
        {
            clipCursor(false);
            hideCursor(false);
            this.panel1.Show();
        }
        private void OnMove(System.Object sender, EventArgs e)
        {
        }
        /// <summary>
        /// While maximized, switches to a borderless frame once. Setting the window to Normal and
        /// back to Maximized around the style change maximizes it again with the new frame.
        /// </summary>
        unsafe
        private void OnMouseEnter(System.Object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                if (borderlessBorderStyle != FormBorderStyle.None)
                {
                    borderlessBorderStyle = FormBorderStyle.None;
                    if (this.FormBorderStyle != borderlessBorderStyle)
                    {
                        Size actualSize = this.Size;
                        Size actualClient = this.ClientSize;
                        trace("============================MouseLeave" + "   ClientSize=" + actualClient + " Size=" + actualSize);

                        this.WindowState = FormWindowState.Normal;
                        this.FormBorderStyle = borderlessBorderStyle;
                        this.WindowState = FormWindowState.Maximized;
                    }
                }
            }
        }
        private void OnMouseLeave(System.Object sender, EventArgs e)
        {
            hideCursor(false);
        }
        /// <summary>
        /// Captures the mouse while a button is held, so MouseUp still arrives if the pointer
        /// leaves the form.
        /// </summary>
        private void OnMouseDown(System.Object sender, MouseEventArgs e)
        {
            this.Capture = true;
        }
        private void OnMouseUp(System.Object sender, MouseEventArgs e)
        {
            this.Capture = false;
        }

        /// <summary>
        /// While maximized, entering panel1 brings back the sizable border; OnMouseEnter removes it
        /// again when the pointer enters the main panel.
        /// </summary>
        unsafe
        private void panel1_MouseEnter(System.Object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                if (borderlessBorderStyle != FormBorderStyle.Sizable)
                {
                    Size actualSize = this.Size;
                    Size actualClient = this.ClientSize;
                    trace("============================MouseEnter" + "   ClientSize=" + actualClient + " Size=" + actualSize);
                    borderlessBorderStyle = FormBorderStyle.Sizable;
                    this.FormBorderStyle = FormBorderStyle.Sizable;
                }
            }
        }
        private void panel1_MouseLeave(System.Object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Hides the cursor only when this form is the active form, then runs the borderless check
        /// in OnMouseEnter.
        /// </summary>
        unsafe
        private void noMouse_MouseEnter(System.Object sender, EventArgs e)
        {
            if (Form.ActiveForm == this)
            {
                hideCursor(true);
            }
            OnMouseEnter(sender, e);
        }
        private void noMouse_MouseLeave(System.Object sender, EventArgs e)
        {
        }
        unsafe
        private void noMouse_OnMouseDown(System.Object sender, MouseEventArgs e)
        {
            clipCursor(true);
            hideCursor(true);
        }

        /// <summary>
        /// Cursor.Clip uses screen coordinates, and PointToClient(0,0) gives the negated screen
        /// position of the client origin. Example: with the client origin at screen (100,50) and an
        /// 800x600 client, offset is (-100,-50). The normal clip is then (100,50,800,600). When
        /// AXA_CheckShowMessageVM is true, the clip is the 1x1 rectangle at (500,350), which pins
        /// the cursor to the client centre.
        /// </summary>
        private void clipCursor(bool flg)
        {
            isClip = flg;
            if (flg)
            {
                Rectangle r;
                Point offset = this.PointToClient(new Point(0, 0));
                Rectangle r2 = this.ClientRectangle;
                Rectangle r1 = this.Bounds;
                trace("----------------Clip Cursor" + r1.ToString() + r2.ToString()); 
                if (KH1View.AXA_CheckShowMessageVM(KH1View.AXA_GetVM()))
                {
                    Size actualClient = this.ClientSize;
                    int hHalf = actualClient.Height / 2;
                    int wHalf = actualClient.Width / 2;
                    r = new Rectangle(wHalf - offset.X, hHalf - offset.Y, 1, 1);
                    Cursor.Clip = r;
                }
                else
                {
                    Size actualClient = this.ClientSize;
                    r = new Rectangle(-offset.X, -offset.Y, actualClient.Width, actualClient.Height);
                    Cursor.Clip = r;
                }
            }
            else
            {
                trace("----------------Clip Cursor end");
                Cursor.Clip = System.Drawing.Rectangle.Empty;
            }
        }
        /// <summary>
        /// Always passes the state to AXA_noMouseSetOverlayState. Each hide is counted; any other
        /// call with outstanding hides shows the cursor until hideCount is 0, so after two hides it
        /// calls Cursor.Show twice.
        /// </summary>
        private void hideCursor(bool flg)
        {
            KH1View.AXA_noMouseSetOverlayState(flg);
            if (flg && !isOverlayRunning)
            {
                Cursor.Hide();
                hideCount++;
            }
            else if (hideCount > 0)
            {
                do
                {
                    Cursor.Show();
                } while (--hideCount > 0);
            }
        }
        /// <summary>
        /// Vsync mode is switched only on the first suspend, but the audio pause call is made on
        /// every call.
        /// </summary>
        unsafe
        private void suspend()
        {
            if (!suspendFlg)
            {
                KH1View.setVSyncMode(true);
            }
            KH1View.suspendOpenal();
            suspendFlg = true;
        }
        /// <summary>
        /// Does nothing while forceSuspending is set. Otherwise it resumes audio, turns vsync mode
        /// off only if suspend had turned it on, and clears suspendFlg.
        /// </summary>
        unsafe
        private void resume()
        {
            if (!forceSuspending)
            {
                KH1View.resumeOpenal();
                if (suspendFlg)
                {
                    KH1View.setVSyncMode(false);
                }
                suspendFlg = false;
            }
        }

        /// <summary>
        /// Runs once: the timer is stopped before closing so the tick does not fire again.
        /// </summary>
        unsafe
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Stop();
            this.Close();
        }

        /// <summary>
        /// The background is painted only when the form is partly transparent; at full opacity the
        /// erase is skipped.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (this.Opacity < 1.0)
            {
                base.OnPaintBackground(e);
            }
        }
    }
}
