// Start-up hooks that App.Core and the nag form call before their own work; they have nothing to do.
namespace Startup
{
    internal static class InitHelper
    {
        internal static void EmptyHook()
        {
        }
    }
}

namespace ParserSupport
{
    internal static class SupportHelpers
    {
        internal static void EmptyHook()
        {
        }
    }
}
