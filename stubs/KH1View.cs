// Stand-in for the game engine's renderer, sound device and script VM (not rebuilt here): it keeps
// what the window code hands it and answers from that state.
using System.Windows.Forms;

internal static class KH1View
{
    /// <summary>The script VM; it only knows whether it is showing a message.</summary>
    internal class VM
    {
        public bool showingMessage;
    }

    public static int fullscreenRenderingPrepared;
    public static int windowWidth;
    public static int windowHeight;
    public static bool vsync;
    public static bool audioPaused;
    public static bool overlayState;
    public static int rendererCleanups;
    public static int soundCleanups;
    public static readonly VM vm = new VM();

    public static int AXA_PrepareFullscreenRendering() => fullscreenRenderingPrepared;

    public static void AXA_SetWindowSize(int width, int height)
    {
        windowWidth = width;
        windowHeight = height;
    }

    public static unsafe int AXA_CheckAppIsProcessing(Ixnezo.AppInterface* app) => app->processing;

    public static DialogResult AXA_ConfirmClose(Form owner) =>
        MessageBox.Show(owner, "終了しますか？", owner.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

    public static void AXA_cleanupRenderer() => rendererCleanups++;

    public static void AXA_cleanupSound() => soundCleanups++;

    public static VM AXA_GetVM() => vm;

    public static bool AXA_CheckShowMessageVM(VM machine) => machine.showingMessage;

    public static void AXA_noMouseSetOverlayState(bool state) => overlayState = state;

    public static void setVSyncMode(bool on) => vsync = on;

    public static void suspendOpenal() => audioPaused = true;

    public static void resumeOpenal() => audioPaused = false;

    /// <summary>Copies the 16-byte holder, as the C++ runtime's copy constructor does.</summary>
    public static unsafe void ExceptionPtrCopy(std.exception_ptr* target, std.exception_ptr* source) => *target = *source;

    /// <summary>Clears the holder, releasing its reference.</summary>
    public static unsafe void ExceptionPtrDestroy(std.exception_ptr* target) => *target = default(std.exception_ptr);
}
