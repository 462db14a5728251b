// Stand-in for DevExpress WPF, written from this project's calls: namespaces the code names only in `using` lines.
namespace DevExpress { internal static class NamespacePresence { } }
namespace DevExpress.Data { internal static class NamespacePresence { } }
namespace DevExpress.Utils { internal static class NamespacePresence { } }
namespace DevExpress.Xpf.Docking.Customization { internal static class NamespacePresence { } }
namespace DevExpress.Xpf.Editors.Helpers { internal static class NamespacePresence { } }
namespace DevExpress.Xpf.Editors.Internal { internal static class NamespacePresence { } }
namespace DevExpress.Xpf.Editors.Settings.Extension { internal static class NamespacePresence { } }
namespace DevExpress.Xpf.Printing { internal static class NamespacePresence { } }
