namespace quaraFen.Resources
{
    /// <summary>
    /// ClientTreeResource.resx のツリーアイコン
    /// </summary>
    internal class ClientTreeResource
    {
        private static System.Resources.ResourceManager _resourceManager;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                    _resourceManager = new System.Resources.ResourceManager("quaraFen.Resources.ClientTreeResource", typeof(ClientTreeResource).Assembly);
                return _resourceManager;
            }
        }

        internal static System.Drawing.Bitmap client
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("client"); }
        }

        internal static System.Drawing.Bitmap group
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("group"); }
        }

        internal static System.Drawing.Bitmap viewer
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("viewer"); }
        }

        internal static System.Drawing.Bitmap interrupt_program
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("interrupt_program"); }
        }

        internal static System.Drawing.Bitmap interrupt_telop
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("interrupt_telop"); }
        }

        internal static System.Drawing.Bitmap interrupt_all
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("interrupt_all"); }
        }

        internal static System.Drawing.Bitmap emergency
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("emergency"); }
        }

        internal static System.Drawing.Bitmap client_down
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("client_down"); }
        }

        internal static System.Drawing.Bitmap teishi
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("teishi"); }
        }
    }
}
