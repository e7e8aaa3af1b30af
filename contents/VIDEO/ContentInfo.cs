/*
 * Registers the content under the key "VIDEO" with no parameter names. Start powers the display,
 * switches it to DVD input and applies a display mode parsed from the first parameter. Load and
 * UnLoad defer to the base class, Stop does nothing, and no files or data name are reported.
 */
using System;

namespace ZALDEFEN.ContentsViewer.Content
{
    public class ContentInfo : ContentBase, IContent
    {
        /// <summary>
        /// Empty rather than null, so callers looping over ParamNames simply get no entries.
        /// </summary>
        private readonly string[] _sParamNames = { };

        private const string _sKey = "VIDEO";

        /// <summary>
        /// The base class gets the same key that Key returns.
        /// </summary>
        public ContentInfo()
            : base(_sKey)
        {
        }

        public string Key
        {
            get { return _sKey; }
        }

        public string[] ParamNames
        {
            get { return _sParamNames; }
        }

        public override void Load(ContentSettingData data)
        {
            base.Load(data);
        }

        public override void UnLoad()
        {
            base.UnLoad();
        }

        public void Start(ContentData data)
        {
            // Only the first parameter is read; with no parameters the display mode is empty, which
            // FromString turns into NORMAL.
            string arg = data.Param.Length > 0 ? data.Param[0] : "";

            var eDisplay = ZalraRia.Hardware.Display.ConvertToDisplay.FromString(arg);

            // The steps run in order: power, input, then mode. If one throws, the later steps are
            // skipped, and the exception is discarded so Start still returns normally.
            try
            {
                _display.Power(true);
                _display.Input(ZalraRia.Hardware.Display.EnumInput.DVD);
                _display.Display(eDisplay);
            }
            catch (Exception ex)
            {
            }
        }

        public void Stop()
        {
           
        }

        public string[] GetFileNames(ContentData data)
        {
            // Returns an empty array rather than null.
            return new string[] { };
        }

        public string GetDataName(ContentData data)
        {
            return "";
        }
    }
}
