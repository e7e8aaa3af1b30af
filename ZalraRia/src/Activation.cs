/*
 * Binds activation to this machine's network hardware: GetKey returns the hex MAC address of the
 * first non-loopback interface that reads without error, GetPassword derives an 8-character
 * password from a key by MD5, and IsActivation accepts a key only if that MAC is on this machine
 * and the password matches. Key and MAC address are the same string.
 */
using System;
using System.Text;
using System.Net.NetworkInformation;

namespace ZalraRia {
	//Activation.dll
	//ローカルLANのMACアドレスを取得します。
	public class Activation
	{
		public string GetKey()
		{
			System.Net.NetworkInformation.NetworkInterface[] networkInterfaceArray =
				NetworkInterface.GetAllNetworkInterfaces();

			string key="";
			foreach(System.Net.NetworkInformation.NetworkInterface networkInterface in networkInterfaceArray){
				//ループ-バック(ローカル以外)はスキップ
				if(networkInterface.NetworkInterfaceType==NetworkInterfaceType.Loopback){
					continue;
				}
		    	// An interface whose address read throws is skipped, so the first readable one
		    	// wins.
		    	try{
					string macaddress = get_macaddress(networkInterface);
					key = macaddress_to_key(macaddress);
				}catch{
					continue;
				}
				return key;
		    }
			// Reached when every interface is loopback or fails, or none exist.
			throw new Exception("no valid networkInterface");
		}
		
		public string GetPassword(string key)
		{
			// Uppercasing makes lowercase hex keys yield the same password.
			string originalPassword = "ABCDEFGH" + key.ToUpper() + "12345678";
			byte[] buffer = Encoding.ASCII.GetBytes(originalPassword);
			System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
			string md5NumberHexString = BitConverter.ToString(md5.ComputeHash(buffer)).ToUpper().Replace("-","");
			// Takes 8 of the 32 hex digest characters starting at index 3, e.g. "0123456789AB..."
			// gives "3456789A".
			return md5NumberHexString.Substring(3,8);
		}
		
		public bool IsActivation(string key, string password)
		{
			string macaddress = key_to_macaddress(key);
			// A key from another machine fails here even with its matching password.
			if(!exist_macaddress(macaddress)){
				return false;
			}
			string serverPassword = GetPassword(macaddress);
			return (password == serverPassword)?true:false;
		}
		
        private string get_macaddress(System.Net.NetworkInformation.NetworkInterface networkInterface)
		{
			string macaddress = "";
			try {
				System.Net.NetworkInformation.PhysicalAddress physicalAddress =networkInterface.GetPhysicalAddress();
				byte[] bytes = physicalAddress.GetAddressBytes();
				for (int i = 0; i < bytes.Length; i++)
				{
					// Two uppercase hex digits per byte, no separators, e.g. bytes 00 1A 2B give
					// "001A2B".
					macaddress += bytes[i].ToString("X2");
				}
			}
			catch (Exception e)
			{
				throw e;
			}
			return macaddress;
		}
		
		private bool exist_macaddress(string key)
		{
			System.Net.NetworkInformation.NetworkInterface[] networkInterfaceArray =
				NetworkInterface.GetAllNetworkInterfaces();

			foreach(System.Net.NetworkInformation.NetworkInterface networkInterface in networkInterfaceArray){
				//ループバック(ローカル以外)はスキップ
				if(networkInterface.NetworkInterfaceType==NetworkInterfaceType.Loopback){
					continue;
				}
			    try{
					string macaddress = get_macaddress(networkInterface);
					// Exact, case-sensitive match, so keys must be uppercase hex.
					if(key == macaddress){
						return true;
					}
				}catch{
				}
			}
			return false;
		}
		
		private string macaddress_to_key(string macAddress){
			//MAC取得だけで処理できるので、処理は無し
			return macAddress;
		}
		
		private string key_to_macaddress(string key){
			//MACアドレスがkeyなら、処理は無し
			return key;
		}
	}
}
