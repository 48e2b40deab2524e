/*
 * Menu base classes. VallelixSuperMenu keeps the IsAdded flag, which derived menus set after
 * registering and clear after removing. VallelixSuperContextMenu adds nothing to it.
 */
using Autodesk.AutoCAD.ApplicationServices;

namespace ElroNex
{
    class VallelixSuperMenu
    {
        #region メンバ変数

        protected bool IsAdded;

        #endregion

        #region 生成設定
        public VallelixSuperMenu()
        {

        }
        #endregion

    }


    class VallelixSuperContextMenu : VallelixSuperMenu
    {
        #region 生成設定
        public VallelixSuperContextMenu()
            : base()
        {
        }
        #endregion
    }
}
