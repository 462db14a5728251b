/*
 * Supplies Chinese text for a few DevExpress grid and editor interface strings. Each class
 * overrides GetLocalizedString, returns fixed text for the ids it recognises and passes every
 * other id to the base localizer, so all unlisted strings keep the library's own wording.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;

namespace EggLottery
{
    /// <summary>
    /// Covers four ids: the best-fit and fit-to-window column menu items and their shortcut
    /// entries.
    /// </summary>
    public class CustomDXGridLocalizer : GridControlLocalizer
    {
        public override string GetLocalizedString(GridControlStringId id)
        {
            if (id == GridControlStringId.MenuColumnFitBest)
                return "最佳匹配";
            // The shortcut ids return the same caption as the menu item itself rather than a key
            // combination.
            if (id == GridControlStringId.MenuColumnFitBestShortcut)
                return "最佳匹配";
            if (id == GridControlStringId.MenuColumnFitToWindow)
                return "列宽适应窗口";
            if (id == GridControlStringId.MenuColumnFitToWindowShortcut)
                return "列宽适应窗口";

            // Any id not matched above falls through to the library's default text.
            return base.GetLocalizedString(id);
        }
    }

    /// <summary>
    /// Overrides the date editor's empty text, its close and today buttons and its date format,
    /// plus the captions of bar manager elements such as toolbars, menus and the status bar.
    /// </summary>
    public class CustomDXEditorLocalizer : DevExpress.Xpf.Editors.EditorLocalizer
    {
        public override string GetLocalizedString(DevExpress.Xpf.Editors.EditorStringId id)
        {
            switch (id)
            {
                case DevExpress.Xpf.Editors.EditorStringId.DateEditBoxNull:
                    return "<空>";
                case DevExpress.Xpf.Editors.EditorStringId.DateEditButtonClose:
                    return "关闭";
                case DevExpress.Xpf.Editors.EditorStringId.DateEditButtonToday:
                    return "今天";
                case DevExpress.Xpf.Editors.EditorStringId.DateEditDateBoxFormat:
                    // A .NET custom date pattern giving a four-digit year, then a two-digit month
                    // and day; each slash stands for the current culture's date separator rather
                    // than a literal slash.
                    return "yyyy/MM/dd";
                case DevExpress.Xpf.Editors.EditorStringId.BarManager_CaptionBarButton:
                    return "自定义...";
                case DevExpress.Xpf.Editors.EditorStringId.BarManager_CaptionBarPopup:
                    return "子菜单";
                case DevExpress.Xpf.Editors.EditorStringId.BarManager_CaptionPopupMenu:
                    return "弹出式菜单";
                case DevExpress.Xpf.Editors.EditorStringId.BarManager_CaptionMainMenu:
                    return "主菜单";
                case DevExpress.Xpf.Editors.EditorStringId.BarManager_CaptionReportRibbonMenu:
                    return "报表功能区菜单";
                case DevExpress.Xpf.Editors.EditorStringId.BarManager_CaptionRibbonMenu:
                    return "功能区菜单";
                case DevExpress.Xpf.Editors.EditorStringId.BarManager_CaptionTabbedMdiMenu:
                    return "MDI选项卡菜单";
                case DevExpress.Xpf.Editors.EditorStringId.BarManager_CaptionToolbar:
                    return "工具栏";
                case DevExpress.Xpf.Editors.EditorStringId.BarManager_CaptionStatusBar:
                    return "状态栏";

                // Every editor id not listed keeps the base localizer's text.
                default: return base.GetLocalizedString(id);
            }
        }
    }
}
