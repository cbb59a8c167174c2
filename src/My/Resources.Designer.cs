namespace TrayItemTest.My.Resources {
    
    internal class Resources {
        
        internal static global::System.Drawing.Icon acad {
            get {
                return new global::System.Drawing.Icon(typeof(Resources).Assembly.GetManifestResourceStream("TrayItemTest.Resources.acad.ico"));
            }
        }
    }
}
