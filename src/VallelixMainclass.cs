/*
 * Registers the plug-in with AutoCAD: the constructor sets up debug output and localization and
 * creates the menu manager, and AutoCAD's Initialize and Terminate calls add and remove its menus.
 */
using Autodesk.AutoCAD.Runtime;

namespace ElroNex
{
    public class VallelixMain : IExtensionApplication
    {
        private VallelixMenuManage MenuMan;

        // コンストラクタ
        public VallelixMain()
        {
            // Debug setup comes first so that the steps after it can log.
            VallelixDebug.DebugInit(VallelixDebugDst.DstAll, VallelixDebugLv.LvAll);
            VallelixLocalize.Initialize();   // ローカライズ関連は、最初で実行しておく。
            MenuMan = new VallelixMenuManage();
        }

        //==================================================================
        // IExtensionApplicationクラス
        //==================================================================

        // プラグイン初期化処理
        public void Initialize()
        {
            MenuMan.AddAll();
        }
        // プラグイン終了化処理
        public void Terminate()
        {
            MenuMan.RemoveAll();
        }
    }


}
