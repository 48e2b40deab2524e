/*
 * Keeps the key strings used to look up localized captions and message-box text, and builds the
 * plug-in icon at a chosen size from the embedded icon resource.
 */
using System;

using ElroNex.Resources;

namespace ElroNex
{
    /// <summary>
    /// Each key below matches the name of a generated property in Resource, for example PANEL.
    /// Callers pass a key to VallelixLocalize.GetResourceString instead of using the Resource
    /// properties directly.
    /// </summary>
    static class VallelixResources
    {
        #region リソースの取得

        /// <summary>
        /// Returns a new Icon on every call, built from Resource.VallelixPlugIn_ACAD_Icon. The
        /// Icon(Icon, int, int) constructor picks the image in the source that best fits the
        /// requested size.
        /// </summary>
        internal static System.Drawing.Icon GetIcon(bool isLarge)
        {
            // true gives the 32x32 version. The context menu item asks for false, which gives
            // 16x16.
            if (isLarge)
                return new System.Drawing.Icon(Resource.VallelixPlugIn_ACAD_Icon, 32, 32);
            return new System.Drawing.Icon(Resource.VallelixPlugIn_ACAD_Icon, 16, 16);
        }

        #endregion


        // ----------------------
        // リソースの定義
        // ----------------------
        #region フィールド：リソース(VallelixResources)から検索する文字列
        #region 名称パネル,リボンタブ,ツールチップ
        // PDF出力
        internal static String PrintPrev = "PRINT_PREVIEW";
        // [CAD INFORM]
        internal static String Panel = "PANEL";
        // CAD INFORM
        internal static String Tab = "TAB";
        // [VALLELIX INFORM]
        internal static String Tip = "TIP";
        // [CONTEXT] 
        internal static String Context = "CONTEXT";
        #endregion

        #region 名称メッセージボックス
        // ［直接印刷ファイルが起動できませんでした］_[DPS_ERROR]
        internal static String DpsError = "DPS_ERROR";
        // ［プリントに失敗しました。］_［ACADPRINT_ERROR］
        internal static String AcadPrintError = "ACADPRINT_ERROR";
        // ［出力先のPDFが生成できませんでした］_［OUTPATH_ERROR］
        internal static String OutPathError = "OUTPATH_ERROR";
        // ［プロットドライバのパス設定が間違っています］_［PLOTTER_ERROR］
        internal static String PlotterError = "PLOTTER_ERROR";
        // ［致命的な例外が発生しました］_［FATAL_ERROR］
        internal static String FatalError = "FATAL_ERROR";
        // ［シート以外がアクティブです］_［SHEET_ERROR］
        internal static String SheetError = "SHEET_ERROR";
        // ［情報］_［INFORMATION］
        internal static String MsgBoxInfo = "INFORMATION";
        // ［警告］_［WARNING］
        internal static String MsgBoxWarn = "WARNING";
        // ［エラー］_［ERROR］
        internal static String MsgBoxErr = "ERROR";

        #endregion
        #endregion
    }
}
