/*
 * Gives typed access to four bitmaps in the assembly's resources. Each getter asks the single
 * shared ResourceManager for its name and casts the result to Bitmap.
 */
using System.Drawing;
using System.Resources;

namespace EventScavenger.Properties
{
    /// <summary>
    /// The images of Resources/Properties.Resources.resx.
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// The base name must match the embedded resource's name. A name that is not found in it
        /// gives null from GetObject.
        /// </summary>
        private static ResourceManager resourceManager = new ResourceManager("EventScavenger.Properties.Resources", typeof(Resources).Assembly);

        public static Bitmap Stop2
        {
            get { return (Bitmap)resourceManager.GetObject("Stop2"); }
        }

        public static Bitmap PLAY
        {
            get { return (Bitmap)resourceManager.GetObject("PLAY"); }
        }

        public static Bitmap DownBtn
        {
            get { return (Bitmap)resourceManager.GetObject("DownBtn"); }
        }

        public static Bitmap UpBtn
        {
            get { return (Bitmap)resourceManager.GetObject("UpBtn"); }
        }
    }
}
