#pragma warning disable 1591

namespace AddinExpress.AddIns.FindAndReplace.Localization {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal messages() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AddinExpress.AddIns.FindAndReplace.Localization.messages", typeof(messages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replaced values cannot be restored with Excel's Undo command. Do you want to continue?.
        /// </summary>
        internal static string msgUndoWarning {
            get {
                return ResourceManager.GetString("msgUndoWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One value could not be changed..
        /// </summary>
        internal static string msgNotValueChanged1 {
            get {
                return ResourceManager.GetString("msgNotValueChanged1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} values could not be changed..
        /// </summary>
        internal static string msgNotValueChangedFormat {
            get {
                return ResourceManager.GetString("msgNotValueChangedFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The cell is protected and cannot be changed..
        /// </summary>
        internal static string msgProtectedCell {
            get {
                return ResourceManager.GetString("msgProtectedCell", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some cells are protected and cannot be changed..
        /// </summary>
        internal static string msgProtectedCells {
            get {
                return ResourceManager.GetString("msgProtectedCells", resourceCulture);
            }
        }
    }
}
