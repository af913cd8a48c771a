/*
 * Integer window-message IDs offset from a base of 1100; BatteryUtility sends the three battery
 * IDs through MessageWindow.
 */
namespace ZenbeNia.Device
{
	public class MessageValue
	{
		public const int Connecting = 1100 + 5;
		public const int Connected = 1100 + 6;
		public const int DisConnecting = 1100 + 7;
		public const int DisConnected = 1100 + 8;
		public const int SemaphoreChange = 1100 + 9;
		public const int BatteryChanged = 1100 + 21;
		public const int BatteryCompleted = 1100 + 22;
		public const int BatteryLowBattery = 1100 + 23;
		public const int Mail = 1100 + 37;
		public const int TimeFresh = 1100 + 69;
	}
}
