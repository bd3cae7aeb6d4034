/*
 * Checks that the drive reader reads whole 512-byte sectors from a byte position, copies only the
 * requested count into the buffer at the given offset, and returns the bytes read. It also checks
 * that the reader prints a failure at the end of the image and wraps an open failure in an
 * IOException.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Xunit;

namespace FloppyMaintenance.Tests;

public class PhysicalDriveReaderTests
{
	/// <summary>
	/// Opens an image of four sectors, each filled with its number plus one.
	/// </summary>
	static PhysicalDriveReader OpenImage()
	{
		string path = Path.GetTempFileName();
		File.WriteAllBytes(path, Enumerable.Range(0, 2048).Select(index => (byte)(index / 512 + 1)).ToArray());
		PhysicalDriveReader reader = new(path);
		reader.OpenPhysicalDrive(path);
		return reader;
	}

	[Fact]
	public void ReadFromDrivePutsWholeSectorsAtPosition()
	{
		PhysicalDriveReader reader = OpenImage();
		byte[] buffer = new byte[800];
		// 700 bytes from position 1024 span two sectors, so 1024 is returned while only 700 bytes
		// land after offset 100.
		Assert.Equal(1024, reader.ReadFromDrive(buffer, 100, 700, 1024));
		Assert.Equal(new byte[100].Concat(Enumerable.Repeat((byte)3, 512)).Concat(Enumerable.Repeat((byte)4, 188)), buffer);
		Assert.Equal(512, reader.ReadFromDrive(buffer, 0, 1, 512));
		Assert.Equal(2, buffer[0]);
		// At 1536 only the last sector remains, so 512 come back, and byte 600 still holds sector
		// 3 from the first read.
		Assert.Equal(512, reader.ReadFromDrive(buffer, 0, 700, 1536));
		Assert.Equal(new byte[] { 4, 3 }, new[] { buffer[511], buffer[600] });
	}

	[Fact]
	public void ReadFromDriveReportsNothingRead()
	{
		StringWriter output = new();
		Console.SetOut(output);
		// Position 2048 is the end of the four-sector image.
		Assert.Equal(0, OpenImage().ReadFromDrive(new byte[512], 0, 512, 2048));
		Assert.Contains("Failed to read data from the drive.", output.ToString());
	}

	[Fact]
	public void OpenPhysicalDriveRefusesAMissingPath()
	{
		string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		IOException error = Assert.Throws<IOException>(() => new PhysicalDriveReader(path).OpenPhysicalDrive(path));
		Assert.Equal("Unable to access the drive.", error.Message);
		Assert.IsType<Win32Exception>(error.InnerException);
	}
}
