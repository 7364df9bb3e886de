namespace SelbeTro.WebDataExtract.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SelbeTro.WebDataExtract.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static string EX_ILLEGAL_TARGETDATACOLUMN {
            get { return ResourceManager.GetString("EX_ILLEGAL_TARGETDATACOLUMN"); }
        }
        
        internal static string ERR_DP_FORMAT_ILLEGAL {
            get { return ResourceManager.GetString("ERR_DP_FORMAT_ILLEGAL"); }
        }
        
        internal static string TD_STEP_LACKED {
            get { return ResourceManager.GetString("TD_STEP_LACKED"); }
        }
        
        internal static string UriSetNote {
            get { return ResourceManager.GetString("UriSetNote"); }
        }
        
        internal static string RawFindRuleNote {
            get { return ResourceManager.GetString("RawFindRuleNote"); }
        }
        
        internal static string DataStructNote {
            get { return ResourceManager.GetString("DataStructNote"); }
        }
        
        internal static string PagingUrlNote {
            get { return ResourceManager.GetString("PagingUrlNote"); }
        }
        
        internal static string StorageNote {
            get { return ResourceManager.GetString("StorageNote"); }
        }
        
        internal static global::System.Drawing.Bitmap Apply {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Apply"))); }
        }
        
        internal static global::System.Drawing.Bitmap refresh32 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("refresh32"))); }
        }
    }
}
