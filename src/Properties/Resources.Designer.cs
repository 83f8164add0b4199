namespace DalraLix.Properties
{
    /// <summary>
    /// Strongly typed access to the status images in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("DalraLix.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap onLine
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("onLine"); }
        }

        internal static System.Drawing.Bitmap onehrsoffline
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("onehrsoffline"); }
        }

        internal static System.Drawing.Bitmap morethanfourhrs
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("morethanfourhrs"); }
        }

        internal static System.Drawing.Bitmap offLine
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("offLine"); }
        }

        internal static System.Drawing.Bitmap replaceBatt
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("replaceBatt"); }
        }

        internal static System.Drawing.Bitmap lowBattery
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("lowBattery"); }
        }

        internal static System.Drawing.Bitmap recharge
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("recharge"); }
        }

        internal static System.Drawing.Bitmap noUSB
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("noUSB"); }
        }
    }
}
