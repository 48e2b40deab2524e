/*
 * Chooses the UI culture for the plug-in and serves localized strings from the embedded resource
 * set. Initialize builds the ResourceManager and takes the culture from AutoCAD's registry locale,
 * then the installed UI culture, then en-US, turning hex locale IDs into culture names through
 * getCulture. GetResourceString then looks strings up in that culture. Initialize has to run
 * before any lookup, because the manager and culture are set only there.
 */
using System;
using System.Text;
using System.Resources;
using System.Globalization;
using System.Reflection;

namespace ElroNex
{
    static class VallelixLocalize
    {
        //==================================================================
        // プライベートメンバ
        //==================================================================

        /// <summary>
        /// 定数：リソースパス
        /// </summary>
        private const string ResourcePath = @"ElroNex.Resources.Resource";

        /// <summary>
        /// CulInfo and ResMan are assigned only in Initialize; CulStr keeps the chosen culture
        /// name, which is also written to the debug log.
        /// </summary>
        private static string CulStr;
        private static CultureInfo CulInfo;
        private static ResourceManager ResMan;

        //==================================================================
        // パブリックメソッド
        //==================================================================

        /// <summary>
        /// 初期化処理
        /// </summary>
        internal static void Initialize()
        {
            try
            {
                ResMan = new ResourceManager(ResourcePath, System.Reflection.Assembly.GetExecutingAssembly());

                CulStr = getCulture(VallelixRegAccess.GetRegLocaleID());
                // The LCID is formatted as hex without a prefix, so 1036 becomes "40c", which
                // getCulture uppercases to "40C" and maps to fr-FR.
                if (CulStr == null) CulStr = getCulture(Convert.ToString(CultureInfo.InstalledUICulture.LCID, 16));
                if (CulStr == null) CulStr = @"en-US";

                CulInfo = new CultureInfo(CulStr);

                VallelixDebug.DebugPrint(VallelixDebugLv.LvInfo, "VallelixLocalize.CulStr:{0}", CulStr);
                VallelixDebug.DebugPrint(VallelixDebugLv.LvInfo, "VallelixLocalize.CulInfo:{0}", CulInfo.LCID.ToString() + " / " + CulInfo.Name);

            }
            catch (Exception ex)
            {
                VallelixDebug.DebugPrint(VallelixDebugLv.LvError, "{0}", ex.ToString());
                VallelixMessage.MsgBox(VallelixMsgType.MsgTypeError, GetResourceString(VallelixResources.FatalError));
            }
        }

        /// <summary>
        /// ロケールIDから、リソースIDを取得する。
        /// レジストリのLocalIDはリソースIDに変換が必要
        /// ※一致しないロケールIDはすべて、nullを返す
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        static private string getCulture(string id)
        {
            string ret = null;

            if (id == null) return null;

            // Only the listed hex IDs are recognized; 416 and 816 both map to pt-BR, and any other
            // ID gives null so Initialize moves on to its next source.
            switch (id.ToUpper())
            {
                case "411":
                    ret = "ja-JP"; break;
                case "409":
                    ret = "en-US"; break;
                case "40C":
                    ret = "fr-FR"; break;
                case "410":
                    ret = "it-IT"; break;
                case "407":
                    ret = "de-DE"; break;
                case "40A":
                    ret = "es-ES"; break;
                case "804":
                    ret = "zh-CN"; break;
                case "412":
                    ret = "ko-KR"; break;
                case "419":
                    ret = "ru-RU"; break;
                case "416":
                case "816":
                    ret = "pt-BR"; break;
                default:
                    ret = null; break;
            }

            return ret;
        }

        /// <summary>
        /// リソース文字列取得
        /// </summary>
        /// <param name="resid"></param>
        /// <returns></returns>
        static internal string GetResourceString(string resid)
        {
            try
            {
                // Any exception, including the one raised when ResMan is still null before
                // Initialize, is swallowed and reported as null, so callers must cope with a null
                // string.
                return ResMan.GetString(resid, CulInfo);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
