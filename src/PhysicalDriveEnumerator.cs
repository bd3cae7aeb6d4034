using System;
using System.Collections.Generic;
using System.Management;

namespace FloppyMaintenance;

/// <summary>
/// Class for finding and returning PhysicalDriveInfo for all connected discs
/// </summary>
public class PhysicalDriveEnumerator
{
	public List<PhysicalDriveInfo> physicalDrives = [];

	/// <summary>
	/// Find and populate all PhysicalDriveInfo for all connected physical drives.
	/// </summary>
	public void EnumerateDrives()
	{
		physicalDrives.Clear();
		try
		{
			ManagementObjectSearcher searcher = new("SELECT * FROM Win32_DiskDrive");
			foreach (ManagementObject queryObj in searcher.Get())
			{
				PhysicalDriveInfo physicalDrive = new()
				{
					deviceID = queryObj["DeviceID"].ToString(),
					model = queryObj["Model"].ToString(),
					manufacturer = queryObj["Manufacturer"]?.ToString() ?? "Unknown",
					size = (ulong?)queryObj["Size"] ?? 0
				};
				physicalDrives.Add(physicalDrive);
			}
		}
		catch (ManagementException e)
		{
			Console.WriteLine("An error occurred while querying for WMI data: " + e.Message);
		}
	}
}
