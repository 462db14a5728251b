// Start-up hook that App.Core and the nag form call before their own work; it has nothing to do.
namespace Startup
{
    internal static class InitHelper
    {
        internal static void EmptyHook()
        {
        }
    }
}
