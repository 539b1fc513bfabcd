/*
 * Creates a separate application domain that uses the given path as both its base and private
 * probing path, reuses the current domain's configuration file and evidence, and grants
 * unrestricted permissions.
 */
using System;
using System.Security;
using System.Security.Permissions;
using System.Security.Policy;

namespace GrapeCity.ActiveReports.Viewer.Common.Internal
{
	internal static class SectionReportDomainHelper
	{
		public static AppDomain SetupDomain(string path)
		{
			var setup = new AppDomainSetup
			{
				ApplicationName = "ActiveReports",
			};
			setup.ApplicationBase = setup.PrivateBinPath = path;
			setup.ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
			return AppDomain.CreateDomain(
					   string.Format("SectionReport Domain: {0:x}", DateTime.Now.Ticks),
					   new Evidence(AppDomain.CurrentDomain.Evidence),
					   setup,
					   new PermissionSet(PermissionState.Unrestricted));
		}
	}
}
