/*
 * Debug-only logging: DebugInit stores a destination and a level mask, and DebugPrint filters each
 * message by level and writes it to a log file through the default trace listener, to the AutoCAD
 * command line through VallelixMessage, or to both. Calls to the Conditional("DEBUG") methods are
 * dropped from release builds, so this state stays unset there.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using Autodesk.AutoCAD.DatabaseServices;

namespace ElroNex
{
    static class VallelixDebug
    {
        #region private メンバ 

        /// <summary>
        /// Stays null unless DebugInit chose a file destination and set it; DebugPrint uses null to
        /// skip file output.
        /// </summary>
        private static string DebugLogPath;
        private static VallelixDebugDst DbgDst;
        /// <summary>
        /// Bit mask of the levels that get printed; a message passes when its level shares a bit
        /// with it.
        /// </summary>
        private static VallelixDebugLv DbgLv;
        #endregion

        /// <summary>
        /// デバッグ初期化（デバッグ版のみ有効）
        /// </summary>
        /// <returns></returns>
        [Conditional("DEBUG")]
        static internal void DebugInit(VallelixDebugDst dst, VallelixDebugLv lv)
        {
            DbgDst = dst;
            DbgLv = lv;

            // DstFile and DstAll are the two highest members of VallelixDebugDst, so this test
            // relies on that declaration order.
            if (DbgDst >= VallelixDebugDst.DstFile)
            {
                try
                {
                    // The log sits beside the assembly with its extension swapped, so Plugin.dll
                    // logs to Plugin.log in the same folder.
                    DebugLogPath = System.IO.Path.ChangeExtension(Assembly.GetExecutingAssembly().Location, "log");

                    DefaultTraceListener defTraceLis = (DefaultTraceListener)Trace.Listeners["Default"];
                    defTraceLis.LogFileName = DebugLogPath;    // ログファイルの保存場所を指定します。
                }
                catch (FileNotFoundException e)
                {
                    VallelixMessage.CmdLineMessage(e.FileName + @"が見つかりません。");
                }
            }
        }

        #region デバッグ用メソッド
        /// <summary>
        /// デバッグメッセージ出力
        /// </summary>
        /// <param name="format"></param>
        /// <param name="args"></param>
        [Conditional("DEBUG")]
        static internal void DebugPrint(VallelixDebugLv lv, string format, params object[] args)
        {
            string tmpStr = null;

            tmpStr = format;
            for (short i = 0; i < args.Length; i++)
            {
                // Placeholders are swapped by plain text replacement, not String.Format, so format
                // "Id:{0}" with argument "ja-JP" gives "Id:ja-JP", and a brace pair with no
                // matching argument stays as written.
                tmpStr = tmpStr.Replace("{" + i + "}", args[i].ToString());
            }

            if (DebugLogPath != null)
            {
                if (DbgDst >= VallelixDebugDst.DstFile)
                {
                    // With DbgLv at 0x05 (info and error), a warning at 0x02 gives 0 and is
                    // dropped, while LvAll lets every level through.
                    if ((DbgLv & lv) != 0)
                    {
                        Trace.WriteLine(getDateTime() + tmpStr);
                    }
                }
            }
            
            // Command-line output needs no log path, so DstAcad works even though DebugInit set no
            // file.
            if (DbgDst == VallelixDebugDst.DstAcad || DbgDst == VallelixDebugDst.DstAll)
            {
                if ((DbgLv & lv) != 0)
                {
                    VallelixMessage.CmdLineMessage(tmpStr);
                }
            }
        }

        [Conditional("DEBUG")]
        static internal void DebugDumpPlotSet(PlotSettings pltSet)
        {
        }
        #endregion

        #region プライベートなメソッドや変数

        /// <summary>
        /// 日付、時刻取得
        /// </summary>
        /// <returns></returns>
        static private string getDateTime()
        {
            string strDateTime = null;

            System.DateTime dt = System.DateTime.Now;
            try
            {
                // Gives a bracketed stamp of two-digit year, month and day, then 24-hour time; on
                // failure null is returned, and concatenating null in DebugPrint leaves just the
                // message.
                strDateTime = "[" + dt.ToString("yy.MM.dd HH:mm:ss") + "]";
            }
            catch (Exception e)
            {
                VallelixMessage.CmdLineMessage(e.Message);
                return null;
            }

            return strDateTime;
        }
        #endregion

    }

    //==================================================================
    // デバッグ関連の型定義
    //==================================================================
    enum VallelixDebugDst { DstOff =0 , DstAcad , DstFile , DstAll };

    /// <summary>
    /// デバッグレベル
    /// </summary>
    enum VallelixDebugLv : int
    {
        /// <summary>
        /// Levels are single bits so they can be combined into a mask; LvAll is the OR of the
        /// three.
        /// </summary>
        LvInfo = 0x01,
        LvWarning = 0x02,
        LvError = 0x04,
        LvAll = 0x07,
    }
}
