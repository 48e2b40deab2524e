/*
 * Reads settings from the Windows registry and checks the file system paths found there.
 * GetRegLocaleID follows AutoCAD's current-version keys to a LocaleID value. GetRegOutputPath and
 * GetRegDirectPrintAndShare read values under the Settings and Installation keys and keep a value
 * only if checkPath accepts it. Every read goes through GetValue, which prefixes SOFTWARE\ and
 * resolves the hive through getBaseKey.
 */
using System;
using Microsoft.Win32;
using System.IO;

namespace ElroNex
{
    /*****************************************************************************
     * レジストリアクセスクラス
     * @memo AutoCADレジストリ情報取得
     * @param none
     * @return string    失敗時はnullを返す
     * @version 1.0.0.0
     * ***************************************************************************/
    static class VallelixRegAccess
    {
        //==================================================================
        // public(Static)メソッド
        //==================================================================
        /// <summary>
        /// AutoCAD起動ロケール情報(LocaleID)を取得する
        /// </summary>
        /// <returns></returns>
        static internal string GetRegLocaleID()
        {
            string strRegLocaleID = null;
            string acadRegKey = null;

            try
            {
                // 該当キーの取得を行う
                string vNum = Autodesk.AutoCAD.ApplicationServices.Application.Version.ToString().Substring(0, 4);
                string acadRB = @"Autodesk\AutoCAD\R" + vNum + @"\"; // Rootバンド格納場所

                string binKey = GetValue(VallelixRegKey.Rkey_CurrentUser, acadRB, "CurVer");
                RegistryKey hcMachine = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Autodesk\Hardcopy");
                // A missing Hardcopy key makes hcMachine null; like a missing CurVer, this throws
                // and is caught below, so the method returns null.
                string[] strNames = hcMachine.GetValueNames();
                hcMachine.Close();

                foreach (string str in strNames)
                {
                    // A value name matches only if it equals the release path plus CurVer in upper
                    // case, compared case-sensitively; the matched name is then used as a key path
                    // under HKLM\SOFTWARE to read LocaleID.
                    if (str.Equals(acadRB + binKey.ToUpper()))
                    {
                        acadRegKey = str;
                        break;
                    }
                }
                strRegLocaleID = GetValue(VallelixRegKey.Rkey_LocalMachine, acadRegKey, "LocaleID");
            }
            catch (Exception e)
            {
                VallelixDebug.DebugPrint(VallelixDebugLv.LvError, "{0}", e.Message);
                strRegLocaleID = null;
            }
            return strRegLocaleID;
        }

        /// <summary>
        /// スプールファイル書き込みディレクトリを取得する
        /// </summary>
        /// <returns></returns>
        static internal string GetRegOutputPath()
        {
            string outputPath = null;

            // The folder comes from the first source that names an existing, writable directory:
            // the per-user setting, then the machine-wide one, then TEMP; if none qualifies, null
            // is returned.
            outputPath = GetValue(VallelixRegKey.Rkey_CurrentUser , "Selnevel\\imagePROGRAF Direct Print & Share\\Settings", "AutoCadDataFolder");
            if (!checkPath(outputPath, true))
            {
                outputPath = GetValue(VallelixRegKey.Rkey_LocalMachine, "Selnevel\\imagePROGRAF Direct Print & Share\\Settings", "AutoCadDataFolder");
                if (!checkPath(outputPath, true))
                {
                    outputPath = System.Environment.GetEnvironmentVariable("TEMP");
                    if (!checkPath(outputPath, true))
                    {
                        outputPath = null;
                    }
                }
            }

            return outputPath;
        }

        /// <summary>
        /// インストールフォルダ取得
        /// </summary>
        /// <returns></returns>
        static internal string GetRegDirectPrintAndShare()
        {
            string exePath = null;

            exePath = GetValue(VallelixRegKey.Rkey_LocalMachine, "Selnevel\\imagePROGRAF Direct Print & Share\\Installation", "ExePath");
            // With pathFlg false, checkPath only requires that ExePath names an existing file.
            if(!checkPath(exePath , false))
            {
                exePath = null;
            }

            return exePath;
        }

        /// <summary>
        /// 値の取得
        /// </summary>
        /// <param name="baseKey"></param>
        /// <param name="keyName"></param>
        /// <param name="valName"></param>
        /// <returns></returns>
        static internal string GetValue(VallelixRegKey baseKey, string keyName, string valName)
        {
            string val = null;
            string regStr = @"SOFTWARE\" + keyName;

            try
            {
                // OpenSubKey returns null for a missing key, and getBaseKey returns null for an
                // unknown hive; either way the dereference throws NullReferenceException, which is
                // logged and leaves val null. A missing value name makes GetValue return null
                // without throwing.
                RegistryKey regkey = getBaseKey(baseKey).OpenSubKey(regStr);
                val = (string)regkey.GetValue(valName);
                regkey.Close();
            }
            catch (NullReferenceException nre)
            {
                VallelixDebug.DebugPrint(VallelixDebugLv.LvError, "Registory is NULL.keyName = {0} \n{1}", keyName, nre.Message);
            }
            return val;
        }


        /// <summary>
        /// 基点キー情報からRegistryKeyクラスを取得する
        /// </summary>
        /// <param name="baseKey"></param>
        /// <returns></returns>
        static private RegistryKey getBaseKey(VallelixRegKey baseKey)
        {
            // Maps each VallelixRegKey member to the matching Registry root; a value outside the
            // enum returns null.
            switch (baseKey)
            {
                case VallelixRegKey.Rkey_ClassesRoot:
                    return Registry.ClassesRoot;
                case VallelixRegKey.Rkey_CurrentConfig:
                    return Registry.CurrentConfig;
                case VallelixRegKey.Rkey_CurrentUser:
                    return Registry.CurrentUser;
                case VallelixRegKey.Rkey_LocalMachine:
                    return Registry.LocalMachine;
                case VallelixRegKey.Rkey_PerformanceData:
                    return Registry.PerformanceData;
                case VallelixRegKey.Rkey_Users:
                    return Registry.Users;
                default:
                    return null;
            }
        }

        /// <summary>
        /// フォルダの存在と書き込み権限をチェックする。
        /// </summary>
        /// <param name="path"></param>
        /// <param name="pathFlg"></param>
        /// <returns></returns>
        static private bool checkPath(string path, bool pathFlg)
        {
            bool retVal = true;

            if (path == null)
            {
                retVal = false;
            }
            else
            {
                // pathFlg picks the test: true requires an existing directory that
                // checkWritePermission can write to, false requires an existing file.
                if (pathFlg)
                {
                    if (!Directory.Exists(path))
                    {
                        retVal = false;
                    }
                    else if (!checkWritePermission(path))
                    {
                        retVal = false;
                    }
                }
                else
                {
                    if (!File.Exists(path))
                    {
                        retVal = false;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// 出力先フォルダの書込み権限チェック
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        static private bool checkWritePermission(string path)
        {
            //書き込み権限のチェック
            try
            {
                // Write access is probed by creating temp.tmp in the folder and deleting it again;
                // FileMode.Create truncates a file of that name if one already exists.
                string tmpFile = path + @"\temp.tmp";
                System.IO.FileStream fs = new System.IO.FileStream(tmpFile, System.IO.FileMode.Create);
                fs.Close();
                if (File.Exists(tmpFile)) File.Delete(tmpFile);
            }
            catch (UnauthorizedAccessException)
            {
                // Only an access denial counts as not writable; other I/O exceptions are not
                // caught here and reach the caller.
                return false;
            }

            return true;

        }
    }

    /// <summary>
    /// レジストリ基点キー
    /// </summary>
    enum VallelixRegKey : int
    {
        /// <summary>
        /// The numbers matter only inside this code; getBaseKey is what ties each member to a hive.
        /// </summary>
        Rkey_ClassesRoot = 0,
        Rkey_CurrentConfig = 1,
        Rkey_CurrentUser = 2,
        Rkey_LocalMachine = 3,
        Rkey_PerformanceData = 4,
        Rkey_Users = 5,
    }
}
