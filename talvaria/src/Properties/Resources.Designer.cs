namespace talvaria.Properties
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {

        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((object.ReferenceEquals(resourceMan, null)))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("talvaria.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap bangumiitiran
        {
            get
            {
                object obj = ResourceManager.GetObject("bangumiitiran", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap bangumiwarikomi
        {
            get
            {
                object obj = ResourceManager.GetObject("bangumiwarikomi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap haishin
        {
            get
            {
                object obj = ResourceManager.GetObject("haishin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap honjittu
        {
            get
            {
                object obj = ResourceManager.GetObject("honjittu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ittusyuukann_ato
        {
            get
            {
                object obj = ResourceManager.GetObject("ittusyuukann_ato", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ittusyuukann_mae
        {
            get
            {
                object obj = ResourceManager.GetObject("ittusyuukann_mae", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap kinnkyu
        {
            get
            {
                object obj = ResourceManager.GetObject("kinnkyu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap mentenansu
        {
            get
            {
                object obj = ResourceManager.GetObject("mentenansu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap sukejyuruitiran
        {
            get
            {
                object obj = ResourceManager.GetObject("sukejyuruitiran", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap teishi
        {
            get
            {
                object obj = ResourceManager.GetObject("teishi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap teropitiran
        {
            get
            {
                object obj = ResourceManager.GetObject("teropitiran", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap teropsukejyuru
        {
            get
            {
                object obj = ResourceManager.GetObject("teropsukejyuru", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap teropwarikomi
        {
            get
            {
                object obj = ResourceManager.GetObject("teropwarikomi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
