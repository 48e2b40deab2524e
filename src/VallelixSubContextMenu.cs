/*
 * Adds one PDF output item to AutoCAD's default context menu and removes it again. Initialize and
 * Terminate are the entry points, and the IsAdded flag from VallelixSuperMenu keeps a second call
 * of either one from having any effect. Clicking the item does not plot directly: it queues the
 * CNWPDFPRINT command on the active document. Failures in add, remove and click are caught and
 * shown as a fatal-error message box.
 */
using System;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.ApplicationServices;

namespace ElroNex
{
    class VallelixSubContextMenu : VallelixSuperContextMenu
    {
        #region メンバ変数
        /// <summary>
        /// Static, so all instances share one extension. Each constructor call replaces it with a
        /// new, empty ContextMenuExtension.
        /// </summary>
        static Autodesk.AutoCAD.Windows.ContextMenuExtension CntxtMenuEx;
        #endregion

        #region 生成設定
        public VallelixSubContextMenu()
        {
            CntxtMenuEx = new ContextMenuExtension();
        }
        #endregion

        // --------
        // 生成
        // --------
        #region Initialize()
        internal void Initialize() => add();
        #endregion

        // --------
        // 破棄
        // --------
        #region Terminate()
        internal void Terminate() => remove();
        #endregion        

        // -----------------
        // ADD VALLELIX-メニュー
        // -----------------
        /// <summary>
        /// add menu to AutoCAD
        /// </summary>
        #region void add()
        void add()
        {
            try
            {
                // Without this guard a repeated Initialize would add a second copy of the item and
                // register the extension again.
                if (!IsAdded)
                {
                    // PDF出力
                    Autodesk.AutoCAD.Windows.MenuItem mi = new MenuItem(VallelixLocalize.GetResourceString(VallelixResources.PrintPrev));
                    mi.Icon = VallelixResources.GetIcon(false);
                    mi.Click += new EventHandler(OnClick);
                    
                    // メニュー登録
                    CntxtMenuEx.Title = VallelixLocalize.GetResourceString(VallelixResources.Context);
                    // The title and item are set before registration, so AutoCAD gets the
                    // extension fully built.
                    CntxtMenuEx.MenuItems.Add(mi);

                    Application.AddDefaultContextMenuExtension(CntxtMenuEx);
                    // Set only after registration succeeds. If any step above throws, the flag
                    // stays false and a later Initialize can try again.
                    IsAdded = true;
                }
            }
            catch (System.Exception ex)
            {
                // The exception object is not used: any failure gives the same localized
                // fatal-error text.
                VallelixMessage.MsgBox(VallelixMsgType.MsgTypeError, VallelixLocalize.GetResourceString(VallelixResources.FatalError));
            }
        }
        #endregion

        // --------------------
        // REMOVE VALLELIX メニュー
        // --------------------
        /// <summary>
        /// remove menu
        /// </summary>
        #region void remove()
        void remove()
        {
            try
            {
                // Removes only what add registered, so Terminate before Initialize, or Terminate
                // twice, does nothing.
                if (IsAdded)
                {
                    Application.RemoveDefaultContextMenuExtension(CntxtMenuEx);
                    IsAdded = false;
                }
            }
            catch (System.Exception ex)
            {
                VallelixMessage.MsgBox(VallelixMsgType.MsgTypeError, VallelixLocalize.GetResourceString(VallelixResources.FatalError));
            }
        }
        #endregion

        // ---------------
        // EVENT Handler
        // ----------------
        #region private void OnClick(object sender, EventArgs e)
        private void OnClick(object sender, EventArgs e)
        {
            try
            {
                // With no active document this is null, and the call below throws into the catch,
                // which shows the fatal-error box.
                Document acDoc = Application.DocumentManager.MdiActiveDocument;
                // The trailing space ends the command input so it runs. The flags mean do not
                // activate the document, do not wrap up an inactive document, and do not echo the
                // command. Queuing the command makes VallelixPDFPrint run as a normal command
                // instead of inside this click handler.
                acDoc.SendStringToExecute(VallelixSubOutputPDF.OutputPDFCommand + " ", true, false, false);
            }
            catch (System.Exception ex)
            {
                VallelixMessage.MsgBox(VallelixMsgType.MsgTypeError, VallelixLocalize.GetResourceString(VallelixResources.FatalError));
            }
        }
        #endregion
    }
}
