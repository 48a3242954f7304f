#pragma warning disable 1591

namespace Resources {
    
    
    /// <summary>
    ///   Provides access to localized resources.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class WELVALIADefault {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal WELVALIADefault() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.WELVALIADefault", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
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
        
        internal static string CalendarDayText {
            get {
                return ResourceManager.GetString("CalendarDayText", resourceCulture);
            }
        }
        
        internal static string CalendarMonthText {
            get {
                return ResourceManager.GetString("CalendarMonthText", resourceCulture);
            }
        }
        
        internal static string CalendarWeekText {
            get {
                return ResourceManager.GetString("CalendarWeekText", resourceCulture);
            }
        }
        
        internal static string HomeCalendar {
            get {
                return ResourceManager.GetString("HomeCalendar", resourceCulture);
            }
        }
        
        internal static string HomeNoticeTitle {
            get {
                return ResourceManager.GetString("HomeNoticeTitle", resourceCulture);
            }
        }
        
        internal static string WebSiteName {
            get {
                return ResourceManager.GetString("WebSiteName", resourceCulture);
            }
        }
        
        internal static string winPasswordTitle {
            get {
                return ResourceManager.GetString("winPasswordTitle", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
