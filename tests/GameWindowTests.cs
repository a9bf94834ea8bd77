using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using AxaFormBase;
using KH1Form;
using Xunit;

public unsafe class GameWindowTests : IDisposable
{
    readonly Ixnezo.AppInterface* app = (Ixnezo.AppInterface*)Marshal.AllocHGlobal(sizeof(Ixnezo.AppInterface));
    readonly BaseSimpleForm form;

    public GameWindowTests()
    {
        Ui.Reset();
        *app = new Ixnezo.AppInterface();
        form = KH1SimpleForm.createInstance(app, "game");
    }

    public void Dispose()
    {
        form.Dispose();
        Marshal.FreeHGlobal((IntPtr)app);
    }

    Panel Panel(Color color) => form.Controls.OfType<Panel>().Single(p => p.BackColor == color);

    [Fact]
    public void StartShowsTheGameWindowAndTheEndMessageAfterClose()
    {
        Ui.Reset();
        // Runs Main through the entry point on its own STA thread; no arguments opens the game
        // window.
        Thread main = new Thread(() => typeof(Ixnezo.ShowEndMessage).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
        main.SetApartmentState(ApartmentState.STA);
        main.Start();
        BaseSimpleForm started = null;
        // Waits until Main's form is the singleton and visible.
        Ui.Pump(() => (started = (BaseSimpleForm)Ui.Get(form, "theInstance")) != null && started.Visible);

        Assert.IsType<KH1SimpleForm>(started);
        // createInstance returns the existing window and ignores the new title.
        Assert.Same(started, KH1SimpleForm.createInstance(app, "again"));
        Assert.Equal(new Size(800, 600), started.ClientSize);
        Panel red = started.Controls.OfType<Panel>().Single(p => p.BackColor == Color.Red);
        Assert.Equal(started.ClientSize.Width, red.Right);
        Assert.Equal(DockStyle.Fill, started.Controls.OfType<Panel>().Single(p => p.BackColor == Color.Blue).Dock);

        BaseSimpleForm.ExitApplication();
        // Main returns only after Application.Run ends, then sets Module1.bad.
        Assert.True(main.Join(10000));
        Assert.True(Module1.bad);
        Ui.Pump(() => EndMessageShown("終了しています。しばらくお待ちください。"));
        Assert.True(EndMessageShown("終了しています。しばらくお待ちください。"));
        // Its thread reads the flag just after showing; the next test must not clear it before.
        Thread.Sleep(300);
    }

    static bool EndMessageShown(string text) =>
        Application.OpenForms.Cast<Form>().Any(f => f.Visible && f.Controls.OfType<Label>().Any(l => l.Text == text));

    [Fact]
    public void UserCloseAsksWithAudioPausedAndCleansUpOnce()
    {
        form.Show();
        bool pausedDuringQuestion = false;
        // Reads the engine state while the question is up: audio must be paused and vsync on.
        using (var boxes = new Ui.Answer("OK", () => pausedDuringQuestion = KH1View.audioPaused && KH1View.vsync))
        {
            form.Close();
            Assert.Single(boxes.Messages);
        }
        Assert.True(pausedDuringQuestion);
        Assert.True(form.IsDisposed);
        Assert.Equal(1, KH1View.rendererCleanups);
        Assert.Equal(1, KH1View.soundCleanups);
    }

    [Fact]
    public void UserCloseIsRefusedWhileBusyAndCancelResumesAudio()
    {
        form.Show();
        using (var boxes = new Ui.Answer("Cancel"))
        {
            // While busy the close is refused without asking.
            app->processing = 1;
            form.Close();
            Assert.Empty(boxes.Messages);

            app->processing = 0;
            form.Close();
            Assert.Single(boxes.Messages);
        }
        Assert.True(form.Visible);
        Assert.False(KH1View.audioPaused);
        // Cancel resumes audio and turns vsync off again, and nothing is cleaned up.
        Assert.False(KH1View.vsync);
        Assert.Equal(0, KH1View.rendererCleanups);
    }

    [Fact]
    public void ExitApplicationFromAnotherThreadClosesWithoutAQuestion()
    {
        form.Show();
        using (var boxes = new Ui.Answer("Cancel"))
        {
            // The close requested from another thread runs only when this thread pumps messages.
            new Thread(BaseSimpleForm.ExitApplication).Start();
            Ui.Pump(() => form.IsDisposed);
            Assert.Empty(boxes.Messages);
        }
        Assert.True(form.IsDisposed);
        // A second call after disposal must not clean up again.
        BaseSimpleForm.ExitApplication();
        Assert.Equal(1, KH1View.rendererCleanups);
        Assert.Equal(1, KH1View.soundCleanups);
    }

    [Fact]
    public void ResizeEndResizesTheRendererAndMinimizePausesAudio()
    {
        // Not shown: Mono reads the state of a shown window back from the window manager.
        _ = form.Handle;
        form.ClientSize = new Size(640, 480);
        // Raised directly, since no user drag ends a resize here.
        Ui.Raise(form, "ResizeEnd");
        Assert.Equal(640, KH1View.windowWidth);
        Assert.Equal(480, KH1View.windowHeight);

        // With a non-zero answer from AXA_PrepareFullscreenRendering the resize is not passed on:
        // the width stays 640.
        KH1View.fullscreenRenderingPrepared = 1;
        form.ClientSize = new Size(320, 240);
        Ui.Raise(form, "ResizeEnd");
        Assert.Equal(640, KH1View.windowWidth);

        form.WindowState = FormWindowState.Minimized;
        Ui.Raise(form, "Resize");
        Assert.True(KH1View.audioPaused);
        Assert.True(KH1View.vsync);
        form.WindowState = FormWindowState.Normal;
        Ui.Raise(form, "Resize");
        Assert.False(KH1View.audioPaused);
        Assert.False(KH1View.vsync);
    }

    [Fact]
    public void MaximizedGameAreaIsBorderlessUntilTheMouseIsOverTheRedPanel()
    {
        _ = form.Handle;
        Ui.Raise(Panel(Color.Blue), "MouseEnter");
        Assert.Equal(FormBorderStyle.Sizable, form.FormBorderStyle);

        form.WindowState = FormWindowState.Maximized;
        Ui.Raise(Panel(Color.Blue), "MouseEnter");
        Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
        Assert.Equal(FormWindowState.Maximized, form.WindowState);

        Ui.Raise(Panel(Color.Red), "MouseEnter");
        Assert.Equal(FormBorderStyle.Sizable, form.FormBorderStyle);
    }

    [Fact]
    public void ClickHidesAndClipsTheCursorUntilDeactivated()
    {
        form.Show();
        Ui.Raise(form, "Activated");
        Assert.False(Panel(Color.Red).Visible);

        Ui.Raise(Panel(Color.Blue), "MouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
        Assert.True((bool)Ui.Get(form, "isClip"));
        Assert.Equal(1, (int)Ui.Get(form, "hideCount"));
        Assert.True(KH1View.overlayState);

        Ui.Raise(form, "Deactivate");
        Assert.False((bool)Ui.Get(form, "isClip"));
        // Deactivation unclips and shows the cursor again (hideCount 0), turns the overlay off and
        // shows the red panel.
        Assert.Equal(0, (int)Ui.Get(form, "hideCount"));
        Assert.False(KH1View.overlayState);
        Assert.True(Panel(Color.Red).Visible);
    }

    [Fact]
    public void EndMessageClosesWhenTheEngineHasFinished()
    {
        new Ixnezo.ShowEndMessage().StartThread("end");
        Ui.Pump(() => EndMessageShown("end"));
        Assert.True(EndMessageShown("end"));
        // The window only closes on the flag once its thread polls it, just after showing.
        Thread.Sleep(300);
        // Set only after the sleep, once the window's thread has begun polling.
        Module1.bad = true;
        Ui.Pump(() => !EndMessageShown("end"));
        Assert.False(EndMessageShown("end"));
    }
}
