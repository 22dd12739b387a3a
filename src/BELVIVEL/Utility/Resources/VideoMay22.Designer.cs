namespace BELVIVEL.Utility.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class VideoMay22 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal VideoMay22() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BELVIVEL.Utility.Resources.VideoMay22", typeof(VideoMay22).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Change1 {
            get {
                return ResourceManager.GetString("Change1", resourceCulture);
            }
        }
        
        public static string Change10 {
            get {
                return ResourceManager.GetString("Change10", resourceCulture);
            }
        }
        
        public static string Change11 {
            get {
                return ResourceManager.GetString("Change11", resourceCulture);
            }
        }
        
        public static string Change12 {
            get {
                return ResourceManager.GetString("Change12", resourceCulture);
            }
        }
        
        public static string Change13 {
            get {
                return ResourceManager.GetString("Change13", resourceCulture);
            }
        }
        
        public static string Change14 {
            get {
                return ResourceManager.GetString("Change14", resourceCulture);
            }
        }
        
        public static string Change15 {
            get {
                return ResourceManager.GetString("Change15", resourceCulture);
            }
        }
        
        public static string Change16 {
            get {
                return ResourceManager.GetString("Change16", resourceCulture);
            }
        }
        
        public static string Change17 {
            get {
                return ResourceManager.GetString("Change17", resourceCulture);
            }
        }
        
        public static string Change18 {
            get {
                return ResourceManager.GetString("Change18", resourceCulture);
            }
        }
        
        public static string Change19 {
            get {
                return ResourceManager.GetString("Change19", resourceCulture);
            }
        }
        
        public static string Change2 {
            get {
                return ResourceManager.GetString("Change2", resourceCulture);
            }
        }
        
        public static string Change20 {
            get {
                return ResourceManager.GetString("Change20", resourceCulture);
            }
        }
        
        public static string Change21 {
            get {
                return ResourceManager.GetString("Change21", resourceCulture);
            }
        }
        
        public static string Change22 {
            get {
                return ResourceManager.GetString("Change22", resourceCulture);
            }
        }
        
        public static string Change3 {
            get {
                return ResourceManager.GetString("Change3", resourceCulture);
            }
        }
        
        public static string Change4 {
            get {
                return ResourceManager.GetString("Change4", resourceCulture);
            }
        }
        
        public static string Change5 {
            get {
                return ResourceManager.GetString("Change5", resourceCulture);
            }
        }
        
        public static string Change6 {
            get {
                return ResourceManager.GetString("Change6", resourceCulture);
            }
        }
        
        public static string Change7 {
            get {
                return ResourceManager.GetString("Change7", resourceCulture);
            }
        }
        
        public static string Change8 {
            get {
                return ResourceManager.GetString("Change8", resourceCulture);
            }
        }
        
        public static string Change9 {
            get {
                return ResourceManager.GetString("Change9", resourceCulture);
            }
        }
        
        public static string May22br_key1 {
            get {
                return ResourceManager.GetString("May22br_key1", resourceCulture);
            }
        }
        
        public static string May22br_key2 {
            get {
                return ResourceManager.GetString("May22br_key2", resourceCulture);
            }
        }
        
        public static string May22br_key3 {
            get {
                return ResourceManager.GetString("May22br_key3", resourceCulture);
            }
        }
        
        public static string May22br_key4 {
            get {
                return ResourceManager.GetString("May22br_key4", resourceCulture);
            }
        }
        
        public static string May22br_key5 {
            get {
                return ResourceManager.GetString("May22br_key5", resourceCulture);
            }
        }
        
        public static string May22br_key6 {
            get {
                return ResourceManager.GetString("May22br_key6", resourceCulture);
            }
        }
        
        public static string May22br_video1 {
            get {
                return ResourceManager.GetString("May22br_video1", resourceCulture);
            }
        }
        
        public static string May22br_video2 {
            get {
                return ResourceManager.GetString("May22br_video2", resourceCulture);
            }
        }
        
        public static string May22br_video3 {
            get {
                return ResourceManager.GetString("May22br_video3", resourceCulture);
            }
        }
        
        public static string May22br_video4 {
            get {
                return ResourceManager.GetString("May22br_video4", resourceCulture);
            }
        }
        
        public static string May22br_video5 {
            get {
                return ResourceManager.GetString("May22br_video5", resourceCulture);
            }
        }
        
        public static string May22br_video6 {
            get {
                return ResourceManager.GetString("May22br_video6", resourceCulture);
            }
        }
        
        public static string May22br_video7 {
            get {
                return ResourceManager.GetString("May22br_video7", resourceCulture);
            }
        }
        
        public static string May22cn_key1 {
            get {
                return ResourceManager.GetString("May22cn_key1", resourceCulture);
            }
        }
        
        public static string May22cn_key2 {
            get {
                return ResourceManager.GetString("May22cn_key2", resourceCulture);
            }
        }
        
        public static string May22cn_key3 {
            get {
                return ResourceManager.GetString("May22cn_key3", resourceCulture);
            }
        }
        
        public static string May22cn_key4 {
            get {
                return ResourceManager.GetString("May22cn_key4", resourceCulture);
            }
        }
        
        public static string May22cn_key5 {
            get {
                return ResourceManager.GetString("May22cn_key5", resourceCulture);
            }
        }
        
        public static string May22cn_key6 {
            get {
                return ResourceManager.GetString("May22cn_key6", resourceCulture);
            }
        }
        
        public static string May22cn_video1 {
            get {
                return ResourceManager.GetString("May22cn_video1", resourceCulture);
            }
        }
        
        public static string May22cn_video2 {
            get {
                return ResourceManager.GetString("May22cn_video2", resourceCulture);
            }
        }
        
        public static string May22cn_video3 {
            get {
                return ResourceManager.GetString("May22cn_video3", resourceCulture);
            }
        }
        
        public static string May22cn_video4 {
            get {
                return ResourceManager.GetString("May22cn_video4", resourceCulture);
            }
        }
        
        public static string May22cn_video5 {
            get {
                return ResourceManager.GetString("May22cn_video5", resourceCulture);
            }
        }
        
        public static string May22cn_video6 {
            get {
                return ResourceManager.GetString("May22cn_video6", resourceCulture);
            }
        }
        
        public static string May22cn_video7 {
            get {
                return ResourceManager.GetString("May22cn_video7", resourceCulture);
            }
        }
        
        public static string May22fr_key1 {
            get {
                return ResourceManager.GetString("May22fr_key1", resourceCulture);
            }
        }
        
        public static string May22fr_key2 {
            get {
                return ResourceManager.GetString("May22fr_key2", resourceCulture);
            }
        }
        
        public static string May22fr_key3 {
            get {
                return ResourceManager.GetString("May22fr_key3", resourceCulture);
            }
        }
        
        public static string May22fr_key4 {
            get {
                return ResourceManager.GetString("May22fr_key4", resourceCulture);
            }
        }
        
        public static string May22fr_key5 {
            get {
                return ResourceManager.GetString("May22fr_key5", resourceCulture);
            }
        }
        
        public static string May22fr_key6 {
            get {
                return ResourceManager.GetString("May22fr_key6", resourceCulture);
            }
        }
        
        public static string May22fr_video1 {
            get {
                return ResourceManager.GetString("May22fr_video1", resourceCulture);
            }
        }
        
        public static string May22fr_video2 {
            get {
                return ResourceManager.GetString("May22fr_video2", resourceCulture);
            }
        }
        
        public static string May22fr_video3 {
            get {
                return ResourceManager.GetString("May22fr_video3", resourceCulture);
            }
        }
        
        public static string May22fr_video4 {
            get {
                return ResourceManager.GetString("May22fr_video4", resourceCulture);
            }
        }
        
        public static string May22fr_video5 {
            get {
                return ResourceManager.GetString("May22fr_video5", resourceCulture);
            }
        }
        
        public static string May22fr_video6 {
            get {
                return ResourceManager.GetString("May22fr_video6", resourceCulture);
            }
        }
        
        public static string May22fr_video7 {
            get {
                return ResourceManager.GetString("May22fr_video7", resourceCulture);
            }
        }
        
        public static string May22it_key1 {
            get {
                return ResourceManager.GetString("May22it_key1", resourceCulture);
            }
        }
        
        public static string May22it_key2 {
            get {
                return ResourceManager.GetString("May22it_key2", resourceCulture);
            }
        }
        
        public static string May22it_key3 {
            get {
                return ResourceManager.GetString("May22it_key3", resourceCulture);
            }
        }
        
        public static string May22it_key4 {
            get {
                return ResourceManager.GetString("May22it_key4", resourceCulture);
            }
        }
        
        public static string May22it_key5 {
            get {
                return ResourceManager.GetString("May22it_key5", resourceCulture);
            }
        }
        
        public static string May22it_key6 {
            get {
                return ResourceManager.GetString("May22it_key6", resourceCulture);
            }
        }
        
        public static string May22it_video1 {
            get {
                return ResourceManager.GetString("May22it_video1", resourceCulture);
            }
        }
        
        public static string May22it_video2 {
            get {
                return ResourceManager.GetString("May22it_video2", resourceCulture);
            }
        }
        
        public static string May22it_video3 {
            get {
                return ResourceManager.GetString("May22it_video3", resourceCulture);
            }
        }
        
        public static string May22it_video4 {
            get {
                return ResourceManager.GetString("May22it_video4", resourceCulture);
            }
        }
        
        public static string May22it_video5 {
            get {
                return ResourceManager.GetString("May22it_video5", resourceCulture);
            }
        }
        
        public static string May22it_video6 {
            get {
                return ResourceManager.GetString("May22it_video6", resourceCulture);
            }
        }
        
        public static string May22it_video7 {
            get {
                return ResourceManager.GetString("May22it_video7", resourceCulture);
            }
        }
        
        public static string May22jp_key1 {
            get {
                return ResourceManager.GetString("May22jp_key1", resourceCulture);
            }
        }
        
        public static string May22jp_key2 {
            get {
                return ResourceManager.GetString("May22jp_key2", resourceCulture);
            }
        }
        
        public static string May22jp_key3 {
            get {
                return ResourceManager.GetString("May22jp_key3", resourceCulture);
            }
        }
        
        public static string May22jp_key4 {
            get {
                return ResourceManager.GetString("May22jp_key4", resourceCulture);
            }
        }
        
        public static string May22jp_key5 {
            get {
                return ResourceManager.GetString("May22jp_key5", resourceCulture);
            }
        }
        
        public static string May22jp_key6 {
            get {
                return ResourceManager.GetString("May22jp_key6", resourceCulture);
            }
        }
        
        public static string May22jp_video1 {
            get {
                return ResourceManager.GetString("May22jp_video1", resourceCulture);
            }
        }
        
        public static string May22jp_video2 {
            get {
                return ResourceManager.GetString("May22jp_video2", resourceCulture);
            }
        }
        
        public static string May22jp_video3 {
            get {
                return ResourceManager.GetString("May22jp_video3", resourceCulture);
            }
        }
        
        public static string May22jp_video4 {
            get {
                return ResourceManager.GetString("May22jp_video4", resourceCulture);
            }
        }
        
        public static string May22jp_video5 {
            get {
                return ResourceManager.GetString("May22jp_video5", resourceCulture);
            }
        }
        
        public static string May22jp_video6 {
            get {
                return ResourceManager.GetString("May22jp_video6", resourceCulture);
            }
        }
        
        public static string May22jp_video7 {
            get {
                return ResourceManager.GetString("May22jp_video7", resourceCulture);
            }
        }
        
        public static string May22ru_key1 {
            get {
                return ResourceManager.GetString("May22ru_key1", resourceCulture);
            }
        }
        
        public static string May22ru_key2 {
            get {
                return ResourceManager.GetString("May22ru_key2", resourceCulture);
            }
        }
        
        public static string May22ru_key3 {
            get {
                return ResourceManager.GetString("May22ru_key3", resourceCulture);
            }
        }
        
        public static string May22ru_key4 {
            get {
                return ResourceManager.GetString("May22ru_key4", resourceCulture);
            }
        }
        
        public static string May22ru_key5 {
            get {
                return ResourceManager.GetString("May22ru_key5", resourceCulture);
            }
        }
        
        public static string May22ru_key6 {
            get {
                return ResourceManager.GetString("May22ru_key6", resourceCulture);
            }
        }
        
        public static string May22ru_video1 {
            get {
                return ResourceManager.GetString("May22ru_video1", resourceCulture);
            }
        }
        
        public static string May22ru_video2 {
            get {
                return ResourceManager.GetString("May22ru_video2", resourceCulture);
            }
        }
        
        public static string May22ru_video3 {
            get {
                return ResourceManager.GetString("May22ru_video3", resourceCulture);
            }
        }
        
        public static string May22ru_video4 {
            get {
                return ResourceManager.GetString("May22ru_video4", resourceCulture);
            }
        }
        
        public static string May22ru_video5 {
            get {
                return ResourceManager.GetString("May22ru_video5", resourceCulture);
            }
        }
        
        public static string May22ru_video6 {
            get {
                return ResourceManager.GetString("May22ru_video6", resourceCulture);
            }
        }
        
        public static string May22ru_video7 {
            get {
                return ResourceManager.GetString("May22ru_video7", resourceCulture);
            }
        }
        
        public static string May22sp_key1 {
            get {
                return ResourceManager.GetString("May22sp_key1", resourceCulture);
            }
        }
        
        public static string May22sp_key2 {
            get {
                return ResourceManager.GetString("May22sp_key2", resourceCulture);
            }
        }
        
        public static string May22sp_key3 {
            get {
                return ResourceManager.GetString("May22sp_key3", resourceCulture);
            }
        }
        
        public static string May22sp_key4 {
            get {
                return ResourceManager.GetString("May22sp_key4", resourceCulture);
            }
        }
        
        public static string May22sp_key5 {
            get {
                return ResourceManager.GetString("May22sp_key5", resourceCulture);
            }
        }
        
        public static string May22sp_key6 {
            get {
                return ResourceManager.GetString("May22sp_key6", resourceCulture);
            }
        }
        
        public static string May22sp_video1 {
            get {
                return ResourceManager.GetString("May22sp_video1", resourceCulture);
            }
        }
        
        public static string May22sp_video2 {
            get {
                return ResourceManager.GetString("May22sp_video2", resourceCulture);
            }
        }
        
        public static string May22sp_video3 {
            get {
                return ResourceManager.GetString("May22sp_video3", resourceCulture);
            }
        }
        
        public static string May22sp_video4 {
            get {
                return ResourceManager.GetString("May22sp_video4", resourceCulture);
            }
        }
        
        public static string May22sp_video5 {
            get {
                return ResourceManager.GetString("May22sp_video5", resourceCulture);
            }
        }
        
        public static string May22sp_video6 {
            get {
                return ResourceManager.GetString("May22sp_video6", resourceCulture);
            }
        }
        
        public static string May22sp_video7 {
            get {
                return ResourceManager.GetString("May22sp_video7", resourceCulture);
            }
        }
        
        public static string May22tr_key1 {
            get {
                return ResourceManager.GetString("May22tr_key1", resourceCulture);
            }
        }
        
        public static string May22tr_key2 {
            get {
                return ResourceManager.GetString("May22tr_key2", resourceCulture);
            }
        }
        
        public static string May22tr_key3 {
            get {
                return ResourceManager.GetString("May22tr_key3", resourceCulture);
            }
        }
        
        public static string May22tr_key4 {
            get {
                return ResourceManager.GetString("May22tr_key4", resourceCulture);
            }
        }
        
        public static string May22tr_key5 {
            get {
                return ResourceManager.GetString("May22tr_key5", resourceCulture);
            }
        }
        
        public static string May22tr_key6 {
            get {
                return ResourceManager.GetString("May22tr_key6", resourceCulture);
            }
        }
        
        public static string May22tr_video1 {
            get {
                return ResourceManager.GetString("May22tr_video1", resourceCulture);
            }
        }
        
        public static string May22tr_video2 {
            get {
                return ResourceManager.GetString("May22tr_video2", resourceCulture);
            }
        }
        
        public static string May22tr_video3 {
            get {
                return ResourceManager.GetString("May22tr_video3", resourceCulture);
            }
        }
        
        public static string May22tr_video4 {
            get {
                return ResourceManager.GetString("May22tr_video4", resourceCulture);
            }
        }
        
        public static string May22tr_video5 {
            get {
                return ResourceManager.GetString("May22tr_video5", resourceCulture);
            }
        }
        
        public static string May22tr_video6 {
            get {
                return ResourceManager.GetString("May22tr_video6", resourceCulture);
            }
        }
        
        public static string May22tr_video7 {
            get {
                return ResourceManager.GetString("May22tr_video7", resourceCulture);
            }
        }
        
        public static string May22tw_key1 {
            get {
                return ResourceManager.GetString("May22tw_key1", resourceCulture);
            }
        }
        
        public static string May22tw_key2 {
            get {
                return ResourceManager.GetString("May22tw_key2", resourceCulture);
            }
        }
        
        public static string May22tw_key3 {
            get {
                return ResourceManager.GetString("May22tw_key3", resourceCulture);
            }
        }
        
        public static string May22tw_key4 {
            get {
                return ResourceManager.GetString("May22tw_key4", resourceCulture);
            }
        }
        
        public static string May22tw_key5 {
            get {
                return ResourceManager.GetString("May22tw_key5", resourceCulture);
            }
        }
        
        public static string May22tw_key6 {
            get {
                return ResourceManager.GetString("May22tw_key6", resourceCulture);
            }
        }
        
        public static string May22tw_video1 {
            get {
                return ResourceManager.GetString("May22tw_video1", resourceCulture);
            }
        }
        
        public static string May22tw_video2 {
            get {
                return ResourceManager.GetString("May22tw_video2", resourceCulture);
            }
        }
        
        public static string May22tw_video3 {
            get {
                return ResourceManager.GetString("May22tw_video3", resourceCulture);
            }
        }
        
        public static string May22tw_video4 {
            get {
                return ResourceManager.GetString("May22tw_video4", resourceCulture);
            }
        }
        
        public static string May22tw_video5 {
            get {
                return ResourceManager.GetString("May22tw_video5", resourceCulture);
            }
        }
        
        public static string May22tw_video6 {
            get {
                return ResourceManager.GetString("May22tw_video6", resourceCulture);
            }
        }
        
        public static string May22tw_video7 {
            get {
                return ResourceManager.GetString("May22tw_video7", resourceCulture);
            }
        }
        
        public static string New1 {
            get {
                return ResourceManager.GetString("New1", resourceCulture);
            }
        }
        
        public static string New2 {
            get {
                return ResourceManager.GetString("New2", resourceCulture);
            }
        }
        
        public static string New3 {
            get {
                return ResourceManager.GetString("New3", resourceCulture);
            }
        }
        
        public static string New4 {
            get {
                return ResourceManager.GetString("New4", resourceCulture);
            }
        }
        
        public static string New5 {
            get {
                return ResourceManager.GetString("New5", resourceCulture);
            }
        }
        
        public static string New6 {
            get {
                return ResourceManager.GetString("New6", resourceCulture);
            }
        }
        
        public static string New7 {
            get {
                return ResourceManager.GetString("New7", resourceCulture);
            }
        }
        
        public static string New8 {
            get {
                return ResourceManager.GetString("New8", resourceCulture);
            }
        }
    }
}
