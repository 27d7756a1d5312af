namespace IdentImage.Properties
{
    /// <summary>
    /// Strongly typed access to the images in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("IdentImage.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap logo
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("logo"); }
        }

        internal static global::System.Drawing.Bitmap Vcom
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Vcom"); }
        }
    }
}
