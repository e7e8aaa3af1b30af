/*
 * Base for content items, holding the display taken from setting data on Load. Its wait helper
 * keeps the thread busy until a deadline while still pumping window messages.
 */
using System;
using ZalraRia.Hardware.Display;
using System.Threading;
using System.Windows.Forms;

namespace ZALDEFEN.ContentsViewer.Content
{
    public class ContentBase
    {
		private string _sKey;
        protected IPlasmaDisplay _display;

        public ContentBase(string name)
        {
            _sKey = name;
        }

        public virtual void Load(ContentSettingData data)
        {
            _display = data.Display;
        }

        public virtual void UnLoad()
        {
        }

        protected void wait(DateTime endTime)
        {
            while (endTime > DateTime.Now)
            {
                this.do_events();
            }
        }

        protected void do_events()
        {
            Application.DoEvents();
            // The 1 ms sleep stops the wait loop from spinning a core at full load between message
            // pumps.
            System.Threading.Thread.Sleep(1);

        }
    }
}
