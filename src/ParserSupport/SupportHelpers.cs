// Hook that App.Core calls when it releases its handles; it has nothing to do.
namespace ParserSupport
{
    internal static class SupportHelpers
    {
        internal static void EmptyHook()
        {
        }
    }
}
