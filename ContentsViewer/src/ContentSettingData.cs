/*
 * Holds what content needs to run, a display plus a parameter table, and parses one
 * comma-separated schedule line into its time, play mode, name, key and extra values.
 */
using System;
using System.Collections;

namespace ZALDEFEN.ContentsViewer.Content
{
    public class ContentSettingData
    {
        public ZalraRia.Hardware.Display.IPlasmaDisplay Display;
        private Hashtable _param;

        public ContentSettingData()
        {
            Display = null;
            _param = new Hashtable();
        }


        public ContentSettingData(ZalraRia.Hardware.Display.IPlasmaDisplay display)
        {
            Display = display;
            _param = new Hashtable();
        }


        public ContentSettingData(ZalraRia.Hardware.Display.IPlasmaDisplay display, Hashtable hashData)
        {
            Display = display;
            // The given table is kept by reference, so later changes through either holder are
            // seen by both.
            Param = hashData;
        }

        public Hashtable Param
        {
            get
            {
                return _param;
            }
            set 
            {
                _param = value;
            }
        }

    }

    public class ContentData
    {
        public DateTime ScheduleTime;
        public string ContentKey;
        public string PlayMode;
        public string Name;
        public string[] Param;

        public ContentData(string data)
        {
            // Field order is time, mode, name, key, then extras; "t, Loop, Intro, K1, a, b" gives
            // Param {"a", "b"}, and exactly four fields give an empty Param.
            string[] dataArray = data.Split(',');

            ScheduleTime = System.DateTime.Parse(dataArray[0]);
            PlayMode = dataArray[1].Trim();
            Name = dataArray[2].Trim();
            ContentKey = dataArray[3].Trim();
            Param = new string[dataArray.Length - 4];
            for (int i = 0; i < dataArray.Length - 4; i++)
            {
                Param[i] = dataArray[4 + i].Trim();
            }
        }
    }


}
