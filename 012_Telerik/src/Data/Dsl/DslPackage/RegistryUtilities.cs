using System;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace Telerik.Data.Dsl.DslPackage {
	public class RegistryUtilities {
		/// <summary>
		/// Telerik RadControlsForAjax registry key
		/// </summary>
		public const string RadControlsForAjaxKey = @"SOFTWARE\Telerik\RadControlsForASPNETAJAX\";

		private const string InstallLocation = "InstallLocation";
		private const string UninstallString = "UninstallString";
		private const string InstallProperties = @"\InstallProperties";
		private const string DisplayName = "DisplayName";
		/// <summary>
		/// This is the Windows Installer per-product data for the LocalSystem SID, which holds
		/// per-machine installs.
		/// </summary>
		private const string ProductsInstallerPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData\S-1-5-18\Products\";
		private const string RadControlsForAjax = "Telerik RadControls for ASP.NET AJAX";
		private const string TelerikUIforAJAX = "Telerik UI for ASP.NET AJAX";

		/// <summary>
		/// Gets the registry key from specified path.
		/// </summary>
		/// <param name="path">The registry path.</param>
		public static RegistryKey GetRegistryKey(string path) {
			// On a 32-bit process running on 64-bit Windows, this view is redirected to the 32-bit
			// registry, so the explicit 64-bit view below is the fallback.
			var hklm = Registry.LocalMachine;
			var key = hklm.OpenSubKey(path);
			if (key == null) {
				// If not found check if we are running on 64 bit OS
				var localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
				key = localKey.OpenSubKey(path);
			}
			return key;
		}

		/// <summary>
		/// Returns the named value from the first installer product whose DisplayName starts with
		/// displayName, compared case-sensitively under the current culture. It returns an empty
		/// string when the products key is missing, has no subkeys, or no product matches.
		/// </summary>
		public static string GetInstallPropertiesValue(string displayName, string subKeyName) {
			if (string.IsNullOrEmpty(displayName)) throw new ArgumentNullException("displayName");
			if (string.IsNullOrEmpty(subKeyName)) throw new ArgumentNullException("subKeyName");
			var key = GetRegistryKey(ProductsInstallerPath);
			if (key == null) return string.Empty;
			var subKeyNames = key.GetSubKeyNames();
			if (subKeyNames == null || subKeyNames.Length == 0) return string.Empty;

			// Go through all product subkeys, each path is an uninstall guid
			foreach (var name in subKeyNames) {
				// Each product subkey keeps its display name and install data under an
				// InstallProperties child, for example "<product>\InstallProperties".
				var path = name + InstallProperties;
				var productKey = key.OpenSubKey(path);
				if (productKey != null) {
					var productDisplayName = productKey.GetValue(DisplayName);
					var productDisplayNameAsString = Convert.ToString(productDisplayName);
					// This is a prefix match, so the order in which the registry lists product
					// subkeys decides which product wins when several names share the prefix.
					if (!string.IsNullOrEmpty(productDisplayNameAsString) && productDisplayNameAsString.StartsWith(displayName)) {
						var properyValue = productKey.GetValue(subKeyName);
						// A missing value gives null here and Convert.ToString turns it into an
						// empty string, so callers see "not found" and "empty value" the same way.
						var installLocation = Convert.ToString(properyValue);
						return installLocation;
					}
				}
			}
			return string.Empty;

		}

		/// <summary>
		/// Gets the uninstall string from registry
		/// </summary>
		/// <param name="displayName"></param>
		/// <returns></returns>
		public static string GetUninstallString(string displayName) {
			return GetInstallPropertiesValue(displayName, UninstallString);
		}

		/// <summary>
		/// Gets the Rad Controls install dir.
		/// </summary>
		public static string GetRadControlsInstallDir() {
			// The newer product name is tried first, and the older name only when the first lookup
			// finds nothing or an empty location.
			var result = GetInstallPropertiesValue(TelerikUIforAJAX, InstallLocation);
			if (string.IsNullOrEmpty(result)) result = GetInstallPropertiesValue(RadControlsForAjax, InstallLocation);
			return result;
		}

		/// <summary>
		/// Extract the uninstall GUID from the value or Uninstall String.
		/// </summary>
		/// <param name="input">The uninstall string.</param>
		public static string ExtractUninstallGuid(string input) {
			// The braces around the GUID are optional, so a bare GUID or a braced one both match,
			// and the first match in the string is returned.
			var rex = new Regex(@"{?[a-fA-F\d]{8}-([a-fA-F\d]{4}-){3}[a-fA-F\d]{12}\}?", RegexOptions.CultureInvariant);
			// A null input throws here rather than returning an empty string.
			if (!rex.IsMatch(input)) return string.Empty;
			return rex.Match(input).Value;
		}

		/// <summary>
		/// Determines whether the product is instaled.
		/// </summary>
		/// <param name="installDir">The install dir.</param>
		/// <returns>
		/// 	<c>true</c> if [is product installed] [the specified product GUID]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsProductInstalled(string installDir) {
			// Here installDir is treated as a path under HKEY_LOCAL_MACHINE. The product counts as
			// installed when that key opens in either registry view.
			var key = GetRegistryKey(installDir);
			if (key == null)
				return false;
			else
				return true;

		}

	}
}
