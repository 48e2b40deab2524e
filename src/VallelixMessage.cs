/*
 * Shows messages to the user, either as a modal Windows Forms message box with a localized title
 * and matching icon, or as text on the active AutoCAD document's command line. Failures in either
 * path are caught and passed to VallelixDebug.DebugPrint rather than raised.
 */
using System;
using System.Windows.Forms;

namespace ElroNex
{
    static class VallelixMessage
    {
        //==================================================================
        // パブリックメソッド
        //==================================================================

        /// <summary>
        /// メッセージボックス表示
        /// </summary>
        /// <param name="msg"></param>
        static internal void MsgBox(VallelixMsgType type, string msg)
        {
            MessageBoxIcon ico = MessageBoxIcon.None;
            string strTitle = null;

            // MsgTypeNone, or any value not listed, leaves the title null and shows no icon.
            switch (type)
            {
                case VallelixMsgType.MsgTypeInfo:
                    // Titles come from GetResourceString, so they are null when localization
                    // failed or has not run yet.
                    strTitle = VallelixLocalize.GetResourceString(VallelixResources.MsgBoxInfo);
                    ico = MessageBoxIcon.Information;
                    break;
                case VallelixMsgType.MsgTypeWarning:
                    strTitle = VallelixLocalize.GetResourceString(VallelixResources.MsgBoxWarn);
                    ico = MessageBoxIcon.Exclamation;
                    break;
                case VallelixMsgType.MsgTypeError:
                    strTitle = VallelixLocalize.GetResourceString(VallelixResources.MsgBoxErr);
                    ico = MessageBoxIcon.Hand;
                    break;
            }

            try
            {
                MessageBox.Show(msg, strTitle, MessageBoxButtons.OK, ico);
            }
            catch (Exception e)
            {
                VallelixDebug.DebugPrint(VallelixDebugLv.LvError, "{0}", e.Message);
            }
        }

        static internal void CmdLineMessage(string msg)
        {
            try
            {
                // When no drawing is open there is no editor, so the message is dropped without
                // notice.
                if (Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument != null
                    && Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.Count != 0)
                {
                    Autodesk.AutoCAD.EditorInput.Editor acDocEd = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
                    if (acDocEd != null )
                        acDocEd.WriteMessage("\n" + msg + "\n");
                }
            }
            catch (Exception e)
            {
                VallelixDebug.DebugPrint(VallelixDebugLv.LvError, "{0}", e.Message);
            }
        }
    }

    /// <summary>
    /// メッセージ種別
    /// </summary>
    enum VallelixMsgType : int
    {
        /// <summary>
        /// Only Info, Warning and Error select a title and icon in MsgBox.
        /// </summary>
        MsgTypeNone = 0,
        MsgTypeInfo = 1,
        MsgTypeWarning = 2,
        MsgTypeError = 3,
    }
}
