/*
 * Hands out one lazily built network object per NetworkType, so repeated calls for the same type
 * share state and event subscribers. Any type other than EDGE, WIFI or None returns null.
 */
namespace ZenbeNia.Device.Net
{
	public static class NetFactory
	{
		private static AbsNetwork edge;
		private static AbsNetwork wifi;
		private static AbsNetwork none;
		public static AbsNetwork CreateNet(NetworkType type)
		{
			AbsNetwork result = null;
			switch (type)
			{
			case NetworkType.EDGE:
				if (NetFactory.edge == null)
				{
					NetFactory.edge = new Mobile();
				}
				result = NetFactory.edge;
				break;
			case NetworkType.WIFI:
				if (NetFactory.wifi == null)
				{
					NetFactory.wifi = new Wifi();
				}
				result = NetFactory.wifi;
				break;
			case NetworkType.None:
				if (NetFactory.none == null)
				{
					NetFactory.none = new NoneWork();
				}
				result = NetFactory.none;
				break;
			}
			return result;
		}
	}
}
