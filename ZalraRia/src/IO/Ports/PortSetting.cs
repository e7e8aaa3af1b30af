/*
 * Holds a fixed set of serial-port line settings; each constructor overload sets a longer leading
 * run of baud rate, parity, data bits, stop bits and handshake, and leaves the rest at their
 * defaults.
 */
namespace ZalraRia.IO.Ports {
	using System.IO.Ports;

	public class PortSetting {
		public readonly int BaudRate = 9600;
		/// <summary>
		/// With no initializer, Parity and Handshake keep their zero values, Parity.None and
		/// Handshake.None, unless an overload sets them.
		/// </summary>
		public readonly Parity Parity;
		public readonly int DataBits = 8;
		public readonly StopBits StopBits = StopBits.One;
		public readonly Handshake Handshake;

		/// <summary>
		/// Field initializers run before this body, so new PortSetting(19200) gives 19200 baud, 8
		/// data bits and one stop bit.
		/// </summary>
		public PortSetting(int nBaudRate) {
			this.BaudRate = nBaudRate;
		}
		public PortSetting(int nBaudRate, Parity eParity) {
			this.BaudRate = nBaudRate;
			this.Parity = eParity;
		}
		public PortSetting(int nBaudRate, Parity eParity, int nDataBits) {
			this.BaudRate = nBaudRate;
			this.Parity = eParity;
			this.DataBits = nDataBits;
		}
		public PortSetting(int nBaudRate, Parity eParity, int nDataBits,
						   StopBits eStopBits) {
			this.BaudRate = nBaudRate;
			this.Parity = eParity;
			this.DataBits = nDataBits;
			this.StopBits = eStopBits;
		}
		public PortSetting(int nBaudRate, Parity eParity, int nDataBits,
						   StopBits eStopBits, Handshake eHandshake) {
			this.BaudRate = nBaudRate;
			this.Parity = eParity;
			this.DataBits = nDataBits;
			this.StopBits = eStopBits;
			this.Handshake = eHandshake;
		}
	}
}
