using System.ComponentModel;
using System.IO;
using Xunit;

namespace FloppyMaintenance.Tests;

public class PhysicalDriveReaderTests
{
	[Fact]
	public void OpenPhysicalDriveRefusesAMissingPath()
	{
		string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		IOException error = Assert.Throws<IOException>(() => new PhysicalDriveReader(path).OpenPhysicalDrive(path));
		Assert.Equal("Unable to access the drive.", error.Message);
		Assert.IsType<Win32Exception>(error.InnerException);
	}
}
