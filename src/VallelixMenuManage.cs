/*
 * Holds one VallelixSubContextMenu created in the constructor and forwards to it: AddAll calls its
 * Initialize to register the context menu item, and RemoveAll calls its Terminate to unregister
 * it.
 */
namespace ElroNex
{
    class VallelixMenuManage
    {
        /// <summary>
        /// Creating it replaces the static extension object in VallelixSubContextMenu, so this
        /// manager's adds and removes act on the extension made here.
        /// </summary>
        private VallelixSubContextMenu SubCntxtMenu;

        #region 生成設定
        internal VallelixMenuManage()
        {
            SubCntxtMenu = new VallelixSubContextMenu();
        }
        #endregion

        // -------------------------------
        // メニュー開始時に呼び出されます
        // -------------------------------
        internal void AddAll()
        {
            addCntxtMenu();
        }

        private void addCntxtMenu()
        {
            SubCntxtMenu.Initialize();
        }


        // ---------------------------------
        // メニュー終了時に呼び出されます
        // ---------------------------------
        internal void RemoveAll()
        {
            removeCntxtMenu();

        }

        private void removeCntxtMenu()
        {
            SubCntxtMenu.Terminate();
        }

    }
}
