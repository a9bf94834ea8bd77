// Stand-in for the native application handle of the game engine: it holds only the busy state
// that KH1View.AXA_CheckAppIsProcessing reports.
namespace Ixnezo
{
    public struct AppInterface
    {
        /// <summary>Non-zero while the engine is busy (saving, loading) and must not be closed.</summary>
        public int processing;
    }
}
