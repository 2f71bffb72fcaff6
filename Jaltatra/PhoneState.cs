/*
 * Reports the device's power and phone state to the background updates, using coredll calls and
 * Windows Mobile status: unattended mode, a held power requirement, the name of the power state,
 * forced screen-off, the cradle and active calls. The only state kept is the requirement handle,
 * so repeated DisableDeviceSleep calls take one requirement, and one EnableDeviceSleep releases
 * it.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.WindowsMobile.Status;

namespace Jaltatra
{
	/// <summary>
	/// Power and phone state of the device, for the background updates.
	/// </summary>
	public class PhoneState
	{
		private const int PPN_UNATTENDEDMODE = 0x0003;
		private const int POWER_NAME = 0x00000001;
		private const int POWER_FORCE = 0x00001000;
		private const int D0 = 0;

		private IntPtr hPowerRequirement = IntPtr.Zero;

		[DllImport("coredll.dll")]
		private static extern bool PowerPolicyNotify(int dwMessage, int dwData);

		[DllImport("coredll.dll", CharSet = CharSet.Unicode)]
		private static extern IntPtr SetPowerRequirement(string pvDevice, int DeviceState, int DeviceFlags, IntPtr pvSystemState, int StateFlags);

		[DllImport("coredll.dll")]
		private static extern int ReleasePowerRequirement(IntPtr hPowerReq);

		[DllImport("coredll.dll", CharSet = CharSet.Unicode)]
		private static extern int GetSystemPowerState(StringBuilder pBuffer, int Length, out int pFlags);

		[DllImport("coredll.dll", CharSet = CharSet.Unicode)]
		private static extern int SetSystemPowerState(string psState, int StateFlags, int Options);

		// in unattended mode the device runs without the screen, as after a wake-up
		public void UnattendedMode(bool on)
		{
			PowerPolicyNotify(PPN_UNATTENDEDMODE, on ? 1 : 0);
		}

		public void DisableDeviceSleep()
		{
			if (hPowerRequirement == IntPtr.Zero)
				hPowerRequirement = SetPowerRequirement("BKL1:", D0, POWER_NAME, IntPtr.Zero, 0);
		}

		public void EnableDeviceSleep()
		{
			if (hPowerRequirement != IntPtr.Zero)
			{
				ReleasePowerRequirement(hPowerRequirement);
				// Zeroing the handle after release keeps a second EnableDeviceSleep from releasing
				// it twice and lets DisableDeviceSleep take a new one.
				hPowerRequirement = IntPtr.Zero;
			}
		}

		// name of the power state, as "on", "backlightoff", "screenoff" or "unattended"
		public string DeviceState()
		{
			StringBuilder state = new StringBuilder(32);
			int flags;
			// Neither the return value nor the flags are checked, so the name is whatever the call
			// left in the 32-character buffer.
			GetSystemPowerState(state, state.Capacity, out flags);
			return state.ToString();
		}

		public void ScreenOff()
		{
			SetSystemPowerState("screenoff", 0, POWER_FORCE);
		}

		public bool IsCradled()
		{
			return SystemState.CradlePresent;
		}

		public bool IsActiveCall()
		{
			return SystemState.PhoneActiveCallCount > 0;
		}
	}
}
