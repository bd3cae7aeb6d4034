/*
 * Checks the drive enumerator against a folder of disk images named by PHYSICAL_DRIVES: each file
 * becomes one drive with its path, file name, size and an "Unknown" manufacturer, while a missing
 * folder gives an empty list and a printed error.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace FloppyMaintenance.Tests;

public class PhysicalDriveEnumeratorTests
{
	[Fact]
	public void EnumerateDrivesListsEachImageOnce()
	{
		string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
		string first = Path.Combine(folder, "a.img"), second = Path.Combine(folder, "b.img");
		File.WriteAllBytes(first, new byte[1024]);
		File.WriteAllBytes(second, new byte[1536]);
		Environment.SetEnvironmentVariable("PHYSICAL_DRIVES", folder);
		PhysicalDriveEnumerator enumerator = new();
		enumerator.EnumerateDrives();
		// A second enumeration must not add the images again, so the list still holds two entries.
		enumerator.EnumerateDrives();
		Assert.Equal(
			new[] { (first, "a.img", "Unknown", 1024UL), (second, "b.img", "Unknown", 1536UL) },
			enumerator.physicalDrives.Select(drive => (drive.deviceID, drive.model, drive.manufacturer, drive.size)));
	}

	[Fact]
	public void EnumerateDrivesReportsAMissingFolder()
	{
		// A random name under the temp folder that is never created.
		Environment.SetEnvironmentVariable("PHYSICAL_DRIVES", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
		StringWriter output = new();
		Console.SetOut(output);
		PhysicalDriveEnumerator enumerator = new();
		enumerator.EnumerateDrives();
		Assert.Empty(enumerator.physicalDrives);
		Assert.StartsWith("An error occurred while querying for WMI data: ", output.ToString());
	}
}
