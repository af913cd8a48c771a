using System;
using System.Reflection;
using System.Runtime.InteropServices;
using ZenbeNia.Device;
using ZenbeNia.Device.Core;

namespace ZenbeNia.Device
{
	/// <summary>
	/// 播放声音器,支持.net封装的api模仿playSound函数，播放WAVE声音
	/// </summary>
	public class SoundPlay
	{
		private SoundPlay()
		{

		}
		private enum Flags
		{
			SND_SYNC = 0x0000,  /* play synchronously (default) */
			SND_ASYNC = 0x0001,  /* play asynchronously */
			SND_NODEFAULT = 0x0002,  /* silence not default, if sound not found */
			SND_MEMORY = 0x0004,  /* pszSound points to a memory file */
			SND_LOOP = 0x0008,  /* loop the sound until next sndPlaySound */
			SND_NOSTOP = 0x0010,  /* don't stop any currently playing sound */
			SND_NOWAIT = 0x00002000, /* don't wait if the driver is busy */
			SND_ALIAS = 0x00010000, /* name is a registry alias */
			SND_ALIAS_ID = 0x00110000, /* alias is a predefined sound ID */
			SND_FILENAME = 0x00020000, /* name is file name */
			SND_RESOURCE = 0x00040004, /* name is resource name or atom */
		}
		// The sound that is playing from memory.
		private static GCHandle playing;
		[DllImport("CoreDll.DLL", EntryPoint = "PlaySound", SetLastError = true)]
		private static extern int WCE_PlaySound(string szSound,nint hMod, int flags);
		[DllImport("CoreDll.DLL", EntryPoint = "PlaySound", SetLastError = true)]
		private static extern int WCE_PlaySoundBytes(byte[] szSound, nint hMod, int flags);
		public static void Play(SoundType stype)
		{
			Play(stype, false);
		}
		public static void Play(SoundType stype, bool motor)
		{
			if (motor)
			{
				Sys.Motor();
			}
			if (stype != SoundType.None)
			{
				// Resource names come from the enum name in lower case, e.g.
				// "ZenbeNia.Device.Resources.beep.wav" for a member named Beep.
				string soundname = string.Format("ZenbeNia.Device.Resources.{0}.wav", stype.ToString().ToLower());

				// If the resource is missing, CopyTo throws.
				System.IO.MemoryStream s = new System.IO.MemoryStream();
				System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(soundname).CopyTo(s);
				// With SND_ASYNC the buffer has to stay alive and in place while it plays, so it
				// is pinned until the next sound has taken over from it.
				GCHandle last = playing;
				playing = GCHandle.Alloc(s.ToArray(), GCHandleType.Pinned);
				WCE_PlaySoundBytes((byte[])playing.Target, IntPtr.Zero, (int)(Flags.SND_ASYNC |
				 Flags.SND_MEMORY));
				if (last.IsAllocated) last.Free();
			}
		}
		public static void Play(string filename)
		{
			if (!string.IsNullOrEmpty(filename))
			{
				// The path is resolved on the device; the return value is ignored, so a missing
				// file fails silently.
				WCE_PlaySound(filename, IntPtr.Zero, (int)(Flags.SND_ASYNC |
					Flags.SND_FILENAME));
			}
		}
	}
}
