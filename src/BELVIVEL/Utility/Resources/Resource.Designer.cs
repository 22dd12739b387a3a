namespace BELVIVEL.Utility.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public Resource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BELVIVEL.Utility.Resources.Resource", typeof(Resource).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        public static string All {
            get {
                return ResourceManager.GetString("All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Misario Media.
        /// </summary>
        public static string AllMisarioMedia {
            get {
                return ResourceManager.GetString("AllMisarioMedia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manufacturer.
        /// </summary>
        public static string Manufacturer {
            get {
                return ResourceManager.GetString("Manufacturer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom.
        /// </summary>
        public static string Custom {
            get {
                return ResourceManager.GetString("Custom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Everything.
        /// </summary>
        public static string Everything {
            get {
                return ResourceManager.GetString("Everything", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Favorites.
        /// </summary>
        public static string Favorites {
            get {
                return ResourceManager.GetString("Favorites", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hidden.
        /// </summary>
        public static string Hidden {
            get {
                return ResourceManager.GetString("Hidden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Has Caption.
        /// </summary>
        public static string HasCaption {
            get {
                return ResourceManager.GetString("HasCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Has Audio.
        /// </summary>
        public static string HasAudio {
            get {
                return ResourceManager.GetString("HasAudio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Has Annotation.
        /// </summary>
        public static string HasAnnotation {
            get {
                return ResourceManager.GetString("HasAnnotation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recently Added.
        /// </summary>
        public static string RecentlyAdded {
            get {
                return ResourceManager.GetString("RecentlyAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recently Played.
        /// </summary>
        public static string RecentlyPlayed {
            get {
                return ResourceManager.GetString("RecentlyPlayed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shared Media.
        /// </summary>
        public static string SharedMedia {
            get {
                return ResourceManager.GetString("SharedMedia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Every Misario presentation that is not hidden, custom or from a manufacturer.
        /// </summary>
        public static string AllMisarioMediaLibTooltip {
            get {
                return ResourceManager.GetString("AllMisarioMediaLibTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Presentations from manufacturers.
        /// </summary>
        public static string ManufacturerLibTooltip {
            get {
                return ResourceManager.GetString("ManufacturerLibTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Presentations that you added.
        /// </summary>
        public static string CustomLibTooltip {
            get {
                return ResourceManager.GetString("CustomLibTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Every presentation that is not hidden.
        /// </summary>
        public static string EverythingLibTooltip {
            get {
                return ResourceManager.GetString("EverythingLibTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Presentations marked as favorites.
        /// </summary>
        public static string FavoritesLibTooltip {
            get {
                return ResourceManager.GetString("FavoritesLibTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Presentations that are hidden.
        /// </summary>
        public static string HiddenLibTooltip {
            get {
                return ResourceManager.GetString("HiddenLibTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Presentations with a caption.
        /// </summary>
        public static string HasCaptionLibTooltip {
            get {
                return ResourceManager.GetString("HasCaptionLibTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Presentations with sound.
        /// </summary>
        public static string HasAudioLibTooltip {
            get {
                return ResourceManager.GetString("HasAudioLibTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Presentations with annotations.
        /// </summary>
        public static string HasAnnotationLibTooltip {
            get {
                return ResourceManager.GetString("HasAnnotationLibTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Presentations added in the last 180 days.
        /// </summary>
        public static string RecentlyAddedLibTooltip {
            get {
                return ResourceManager.GetString("RecentlyAddedLibTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Presentations played in the last 30 days.
        /// </summary>
        public static string RecentlyPlayedLibTooltip {
            get {
                return ResourceManager.GetString("RecentlyPlayedLibTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Presentations shared with the current patient.
        /// </summary>
        public static string SharedMediaLibTooltip {
            get {
                return ResourceManager.GetString("SharedMediaLibTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Libraries.
        /// </summary>
        public static string Libraries {
            get {
                return ResourceManager.GetString("Libraries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Playlists.
        /// </summary>
        public static string Playlists {
            get {
                return ResourceManager.GetString("Playlists", resourceCulture);
            }
        }
    }
}
