/*
 * Reports on and starts the local WelteDorSentinel Windows service through ServiceController.
 * Every failure, such as the service not being installed, is swallowed, so the status check gives
 * false and the start does nothing.
 */
using System.ServiceProcess;
using System.DirectoryServices;

using AlbeZo.WelteDor.Engine.Systems;

namespace AlbeZo.WelteDor.Engine.Managers
{
	public static class ServiceManager
	{
		public static bool GetSentinelServiceStatus()
		{
			try
			{
				using (ServiceController sc = new ServiceController())
				{
					sc.ServiceName = "WelteDorSentinel";

					if (sc.Status == ServiceControllerStatus.Running)
						return true;

					return false;
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Starts the WelteDorSentinel service on the local computer.
		/// </summary>
		public static void StartSentinelService()
		{
			try
			{
				using (ServiceController ctl = new ServiceController())
				{
					ctl.ServiceName = "WelteDorSentinel";
					// Start does not wait for the service to reach the running state.
					ctl.Start();
				}
			}
			catch
			{
			}
		}
	}
}
