/*
 * Polls the device battery on a thread-pool timer, sorts each reading into one of five
 * BatvalueEnum levels, and reports changes both as .NET events and as window messages sent to
 * MsgHandler. Each tick reads a raw value and a power status from PosModule.SpGetBatState and
 * compares them with the cached lastValue and lastPower to choose what to raise. The BatteryValue
 * and Powerstatus getters take the same sample synchronously when nothing is cached yet, and
 * StopWatch clears the cache. No sample is taken at all unless there is a BatteryChanged
 * subscriber or a non-zero MsgHandler.
 */
using System;
using System.Threading;
using Microsoft.WindowsCE.Forms;
using ZenbeNia.Device.Core;

namespace ZenbeNia.Device.Battery
{
	/// <summary>
	/// 电池监测工具
	/// </summary>
	public class BatteryUtility
	{
		/// <summary>
		/// Shared by both CreateInstance overloads; the public constructors bypass it and create
		/// independent monitors.
		/// </summary>
		private static BatteryUtility _instance;
		private readonly int _inteval;
		/// <summary>
		/// Window that receives the battery messages; IntPtr.Zero turns messages off.
		/// </summary>
		private nint msgHandler = IntPtr.Zero;

		public event BatteryValueHandler BatteryChanged
		{
			add { batchange += value; }
			remove { batchange -= value; }
		}

		public event BatteryValueHandler BatteryCompleted
		{
			add { batcompleted += value; }
			remove { batcompleted -= value; }
		}
		public event BatteryValueHandler LowBattery
		{
			add { lowbattery += value; }
			remove { lowbattery -= value; }
		}

		public static BatteryUtility CreateInstance()
		{
			return CreateInstance(3000);
		}

		/// <summary>
		/// Once the instance exists, the Inteval passed here is ignored and the first instance is
		/// returned as it is.
		/// </summary>
		public static BatteryUtility CreateInstance(int Inteval)
		{
			if (_instance == null)
			{
				_instance = new BatteryUtility(Inteval);
			}
			return _instance;
		}

		public BatteryUtility()
			: this(3000)
		{
		}

		public BatteryUtility(int Inteval)
		{
			_inteval = Inteval;

		}
		public nint MsgHandler
		{
			get
			{
				return msgHandler;
			}
			set
			{
				msgHandler = value;
			}
		}
		private BatteryValueHandler batchange;
		private BatteryValueHandler batcompleted;
		private BatteryValueHandler lowbattery;

		private uint bvalue;
		public BatvalueEnum BatteryValue
		{
			get
			{
                // A None cache means nothing has been sampled since construction or StopWatch. The
                // sample runs on the caller's thread, and with no BatteryChanged subscriber and no
                // MsgHandler it does nothing, so None is returned.
                if (lastValue == BatvalueEnum.None)
				{
					_OnBatteryChanged(null);
				}
				return lastValue;
			}
		}
		public uint BValue
		{
			get
			{
				return bvalue;
			}
		}

		private volatile PowerStatus lastPower = PowerStatus.None;
		/// <summary>
		/// Set once LowBattery has fired. Only the AC branch clears it, so StopWatch does not reset
		/// it.
		/// </summary>
		private volatile bool warning = false;

		public PowerStatus Powerstatus
		{
			get
			{
				if (lastPower == PowerStatus.None)
				{
					_OnBatteryChanged(null);
				}
				return lastPower;
			}
		}

		private Timer timer;
		private volatile BatvalueEnum lastValue = BatvalueEnum.None;

		public void StartWatch()
		{
			if (timer == null)
			{
				// A due time of 0 takes the first sample at once, then one every _inteval
				// milliseconds on a thread-pool thread. Handlers and SendMessage therefore run off
				// the UI thread.
				timer = new Timer(new TimerCallback(_OnBatteryChanged), null, 0, _inteval);
			}
		}
		public void ChangeTime(int interval)
		{
			// Only valid after StartWatch, because timer is created there; the due time of 0 also
			// forces an immediate sample.
			timer.Change(0, interval);
		}
		public void StopWatch()
		{
			if (timer != null)
			{
				timer.Change(-1, 0);
				timer.Dispose();
				timer = null;
			}
			// Clearing both caches makes the next sample see a changed level and power, so it
			// reports the current state again.
			lastValue = BatvalueEnum.None;
			lastPower = PowerStatus.None;
		}

		protected virtual void _OnBatteryChanged(object Value)
		{
			if (batchange != null || msgHandler != IntPtr.Zero)
			{
				uint bat = 0;
                    int result = ZenbeNia.Device.HardInterface.PosModule.SpGetBatState(ref bat);
				bvalue = bat;
				BatvalueEnum v = BatvalueEnum.None;
				// The lower bounds are tested from the top down. For example, 3750 fails the 4000
				// and 3800 tests and passes 3720, so it is Normal; anything below 3660 is xLow.
				if (bat >= 4000)
				{
					v = BatvalueEnum.xHigh;
				}
				else if (bat >= 3800)
				{
					v = BatvalueEnum.High;
				}
				else if (bat >= 3720)
				{
					v = BatvalueEnum.Normal;
				}
				else if (bat >= 3660)
				{
					v = BatvalueEnum.Low;
				}
				else
				{
					v = BatvalueEnum.xLow;
				}
                PowerStatus power = (PowerStatus)result;
				// Only the change onto AC is reported. Later ticks on AC fall through to the else
				// branch, where neither test passes, so level changes while on AC go unreported.
				if (power == PowerStatus.AC && power != lastPower)
				{
                    lastPower = (PowerStatus)result;
                    // Reaching AC re-arms the one-time LowBattery warning.
                    warning = false;
					if (v == BatvalueEnum.xHigh)
					{
						if (msgHandler != IntPtr.Zero)
						{
							Message message = Message.Create(msgHandler, MessageValue.BatteryCompleted, new IntPtr((int)power), new IntPtr((int)BatvalueEnum.xHigh));
							MessageWindow.SendMessage(ref message);
						}
						if (batcompleted != null)
						{
							// Only the most recently added BatteryCompleted handler is invoked,
							// not the whole invocation list.
							Delegate[] ds = batcompleted.GetInvocationList();
							(ds[ds.Length - 1] as BatteryValueHandler).Invoke(BatvalueEnum.xHigh, lastPower);
						}
					}
					else
					{
						if (batchange != null)
						{
							batchange.Invoke(v, power);//ac power send
						}
						if (msgHandler != IntPtr.Zero)
						{
							Message message = Message.Create(msgHandler, MessageValue.BatteryCompleted, IntPtr.Zero, new IntPtr((int)BatvalueEnum.Normal));
							MessageWindow.SendMessage(ref message);
						}
					}
					lastValue = v;
                    lastPower = (PowerStatus)result;
				}
				else
				{
					// On battery (Off), a changed level is reported, and xLow is reported on every
					// tick while it lasts. For example, with lastValue Normal, a reading of 3700
					// gives Low, which differs, so BatteryChanged fires with Low.
					if ((v == BatvalueEnum.xLow || v != lastValue) && power == PowerStatus.Off)
					{
						switch(v)
						{
							// xHigh and High are both reported as High.
							case BatvalueEnum.xHigh: 
							case BatvalueEnum.High:
								if (batchange != null)
								{
									batchange.Invoke(BatvalueEnum.High, power);
								}
								if (msgHandler != IntPtr.Zero)
								{
									Message message = Message.Create(msgHandler, MessageValue.BatteryChanged, IntPtr.Zero, new IntPtr((int)BatvalueEnum.High));
									MessageWindow.SendMessage(ref message);
								}
								break;
							case BatvalueEnum.Normal:
								if (batchange != null)
								{
									batchange.Invoke(BatvalueEnum.Normal, power);
								}
								if (msgHandler != IntPtr.Zero)
								{
									Message message = Message.Create(msgHandler, MessageValue.BatteryChanged, IntPtr.Zero, new IntPtr((int)BatvalueEnum.Normal));
									MessageWindow.SendMessage(ref message);
								}
								break;
							case BatvalueEnum.Low:
								if (batchange != null)
								{
									batchange.Invoke(BatvalueEnum.Low, power);
								}
								if (msgHandler != IntPtr.Zero)
								{
									Message message = Message.Create(msgHandler, MessageValue.BatteryChanged, IntPtr.Zero, new IntPtr((int)BatvalueEnum.Low));
									MessageWindow.SendMessage(ref message);
								}
								break;
							case BatvalueEnum.xLow:
								if (batchange != null)
								{
									batchange.Invoke(BatvalueEnum.xLow, power);
								}
								if (msgHandler != IntPtr.Zero)
								{
									Message message = Message.Create(msgHandler, MessageValue.BatteryLowBattery, IntPtr.Zero, new IntPtr((int)BatvalueEnum.xLow));
									MessageWindow.SendMessage(ref message);
								}
								// The low-battery warning is raised once, until the device is on AC again.
								if (!warning)
								{
									if (lowbattery != null)
									{
										// As with BatteryCompleted, only the last-added LowBattery
										// handler is called.
										Delegate[] ds = lowbattery.GetInvocationList();
										(ds[ds.Length - 1] as BatteryValueHandler).Invoke(BatvalueEnum.xLow, power);
									}
									warning = true;
								}
								break;
                            case BatvalueEnum.None:
                                break;
						}
						lastValue = v;
                        lastPower = (PowerStatus)result;
					}
					else
					{
                        // Any other change of power status, such as leaving AC at an unchanged
                        // level, is reported with the current level.
                        if (result != (int)lastPower)
						{
							if (batchange != null)
							{
								batchange.Invoke(v, power);
							}
							//power change
							if (msgHandler != IntPtr.Zero)
							{
								Message message = Message.Create(msgHandler, MessageValue.BatteryChanged, new IntPtr((int)power), new IntPtr((int)v));
								MessageWindow.SendMessage(ref message);
							}
                            lastPower = (PowerStatus)result;
							lastValue = v;
						}
					}

				}
			}
		}
	}
}
