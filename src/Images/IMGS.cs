/*
 * Loads named bitmaps from the embedded IMGS resource through a single ResourceManager that is
 * created on first use and then reused. Each property looks its bitmap up by name on every access.
 */
namespace PrineLin.Images {
    /// <summary>
    ///   A strongly-typed resource class over IMGS.resx. Every getter returns a new Bitmap, which
    ///   the caller may recolour in place and dispose.
    /// </summary>
    internal class IMGS {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal IMGS() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is built on the first access only; later calls return the same
                // instance.
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("PrineLin.Images.IMGS", typeof(IMGS).Assembly);
                }
                return resourceMan;
            }
        }
        
        private static System.Drawing.Bitmap Get(string name) {
            // The cast throws if the named resource is not a bitmap, and a name that is not found
            // yields null.
            return ((System.Drawing.Bitmap)(ResourceManager.GetObject(name)));
        }
        
        internal static System.Drawing.Bitmap up => Get("up");
        
        internal static System.Drawing.Bitmap down => Get("down");
        
        internal static System.Drawing.Bitmap light => Get("light");
        
        internal static System.Drawing.Bitmap angle => Get("angle");
        
        internal static System.Drawing.Bitmap user_white => Get("user_white");
        
        internal static System.Drawing.Bitmap link_white => Get("link_white");
    }
}
