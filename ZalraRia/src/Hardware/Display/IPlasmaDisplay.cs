/*
 * Declares a contract for driving a plasma display through a port: open it (optionally with a
 * PortSetting), switch power, choose an input source and choose a display mode, then close it. Two
 * enums list the input sources and display modes, and two static converters turn text names into
 * those enum values.
 */
using ZalraRia.IO.Ports;

namespace ZalraRia.Hardware.Display
{
    public interface IPlasmaDisplay
    {
        string Name { get; }
        bool Open(int nPort);
        bool Open(int nPort, PortSetting portSetting);
        void Close();
        bool Power(bool bPower);
        bool Input(EnumInput eInput);
        bool Display(EnumDisplay eDisplay);
    }

    public enum EnumInput
    {
        PC = 0,
        TV = 1,
        VIDEO1 = 2,
        VIDEO2 = 3,
        VIDEO3 = 4,
        VIDEO4 = 5,
        VIDEO5 = 6,
        /// <summary>
        /// Input_PC shares value 0 with PC, so an enum value of 0 has two names and converting it
        /// back to text may give either one.
        /// </summary>
        Input_PC = PC,
        DVI = 7,
        VIDEO = 8,
        S_VIDEO = 9,
        INPUT_4 = 10,
        PC1 = 11,
        PC2 = 12,
        PC3 = 13,
        Input1 = 14,
        Input2 = 15,
        DVD = 16,
        InputAuto = 17,
        SlotA = 18,
    }

    public class ConvertToInput
    {
        /// <summary>
        /// Matching is exact and case-sensitive and covers only seven names, PC through VIDEO5. Any
        /// other text, including null, falls through the switch and keeps the default PC. For
        /// example, "Video1" or "DVI" both return PC.
        /// </summary>
        public static EnumInput FromString(string sInput)
        {
            EnumInput eInput = EnumInput.PC;
            switch (sInput)
            {
                case "PC":
                    eInput = EnumInput.PC;
                    break;

                case "TV":
                    eInput = EnumInput.TV;
                    break;

                case "VIDEO1":
                    eInput = EnumInput.VIDEO1;
                    break;

                case "VIDEO2":
                    eInput = EnumInput.VIDEO2;
                    break;

                case "VIDEO3":
                    eInput = EnumInput.VIDEO3;
                    break;

                case "VIDEO4":
                    eInput = EnumInput.VIDEO4;
                    break;

                case "VIDEO5":
                    eInput = EnumInput.VIDEO5;
                    break;
            }

            return eInput;
        }
    }

    public enum EnumDisplay
    {
        NORMAL = 0,
        ZOOM = 1,
        FULL = 2,
        JUST = 3,
        SELF = 4,
        /// <summary>
        /// These mixed-case names are aliases with the same values as the upper-case names above
        /// them, not separate modes.
        /// </summary>
        Normal = NORMAL,
        Zoom = ZOOM,
        Full = FULL,
        Just = JUST,
        Self = SELF,
        FRONT = 5,
        REAR = 6,
        FLIP_V = 7,
        FLIP_H = 8,
        FLIP_VH = 9,
        Standard = 10,
        Wide = 11,
    }

    public class ConvertToDisplay
    {
        /// <summary>
        /// Only the five upper-case names NORMAL through SELF are recognised. Anything else, such
        /// as "Normal", "FRONT" or null, returns NORMAL.
        /// </summary>
        public static EnumDisplay FromString(string sInput)
        {
            EnumDisplay eDisplay = EnumDisplay.NORMAL;
            switch (sInput)
            {
                case "NORMAL":
                    eDisplay = EnumDisplay.NORMAL;
                    break;

                case "ZOOM":
                    eDisplay = EnumDisplay.ZOOM;
                    break;

                case "FULL":
                    eDisplay = EnumDisplay.FULL;
                    break;

                case "JUST":
                    eDisplay = EnumDisplay.JUST;
                    break;

                case "SELF":
                    eDisplay = EnumDisplay.SELF;
                    break;
            }
            return eDisplay;
        }
    }
}
