namespace ElroNex.Resources {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ElroNex.Resources.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべてのリソース検索に対する現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   リソース ACADPRINT_ERROR のローカライズされた文字列を検索します。
        /// </summary>
        internal static string ACADPRINT_ERROR {
            get {
                return ResourceManager.GetString("ACADPRINT_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Icon のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Icon VallelixPlugIn_ACAD_Icon {
            get {
                object obj = ResourceManager.GetObject("VallelixPlugIn_ACAD_Icon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap VallelixPlugIn_ACAD_LongImg {
            get {
                object obj = ResourceManager.GetObject("VallelixPlugIn_ACAD_LongImg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   リソース CONTEXT のローカライズされた文字列を検索します。
        /// </summary>
        internal static string CONTEXT {
            get {
                return ResourceManager.GetString("CONTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   リソース DPS_ERROR のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DPS_ERROR {
            get {
                return ResourceManager.GetString("DPS_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   リソース ERROR のローカライズされた文字列を検索します。
        /// </summary>
        internal static string ERROR {
            get {
                return ResourceManager.GetString("ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   リソース FATAL_ERROR のローカライズされた文字列を検索します。
        /// </summary>
        internal static string FATAL_ERROR {
            get {
                return ResourceManager.GetString("FATAL_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   リソース INFORMATION のローカライズされた文字列を検索します。
        /// </summary>
        internal static string INFORMATION {
            get {
                return ResourceManager.GetString("INFORMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   リソース OUTPATH_ERROR のローカライズされた文字列を検索します。
        /// </summary>
        internal static string OUTPATH_ERROR {
            get {
                return ResourceManager.GetString("OUTPATH_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   リソース PANEL のローカライズされた文字列を検索します。
        /// </summary>
        internal static string PANEL {
            get {
                return ResourceManager.GetString("PANEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   リソース PLOTTER_ERROR のローカライズされた文字列を検索します。
        /// </summary>
        internal static string PLOTTER_ERROR {
            get {
                return ResourceManager.GetString("PLOTTER_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   リソース PRINT_PREVIEW のローカライズされた文字列を検索します。
        /// </summary>
        internal static string PRINT_PREVIEW {
            get {
                return ResourceManager.GetString("PRINT_PREVIEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   リソース SHEET_ERROR のローカライズされた文字列を検索します。
        /// </summary>
        internal static string SHEET_ERROR {
            get {
                return ResourceManager.GetString("SHEET_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   リソース TAB のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TAB {
            get {
                return ResourceManager.GetString("TAB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   リソース TIP のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TIP {
            get {
                return ResourceManager.GetString("TIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   リソース WARNING のローカライズされた文字列を検索します。
        /// </summary>
        internal static string WARNING {
            get {
                return ResourceManager.GetString("WARNING", resourceCulture);
            }
        }
    }
}
