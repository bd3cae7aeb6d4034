// Stands in for WMI under Mono: each disk image file in the folder named by PHYSICAL_DRIVES is one attached drive.
using System.Collections.Generic;
using System.IO;

namespace System.Management;

/// <summary>
/// Answers a query on Win32_DiskDrive with one ManagementObject per disk image file in the folder named by PHYSICAL_DRIVES.
/// </summary>
public class ManagementObjectSearcher(string queryString)
{
	public List<ManagementObject> Get()
	{
		if (!queryString.EndsWith("FROM Win32_DiskDrive", StringComparison.OrdinalIgnoreCase))
			throw new ManagementException("Only Win32_DiskDrive can be queried, not: " + queryString);
		string folder = Environment.GetEnvironmentVariable("PHYSICAL_DRIVES")
			?? throw new ManagementException("PHYSICAL_DRIVES names no folder of disk images");
		if (!Directory.Exists(folder))
			throw new ManagementException("The folder of disk images is missing: " + folder);
		List<ManagementObject> drives = [];
		string[] paths = Directory.GetFiles(Path.GetFullPath(folder));
		Array.Sort(paths, StringComparer.Ordinal);
		foreach (string path in paths)
		{
			drives.Add(new(new()
			{
				["DeviceID"] = path,
				["Model"] = Path.GetFileName(path),
				["Size"] = (ulong)new FileInfo(path).Length
			}));
		}
		return drives;
	}
}

/// <summary>
/// One WMI object, whose properties are read by name; a property it lacks is null.
/// </summary>
public class ManagementObject(Dictionary<string, object> properties)
{
	public object this[string propertyName] => properties.TryGetValue(propertyName, out object value) ? value : null;
}

public class ManagementException(string message) : Exception(message);
