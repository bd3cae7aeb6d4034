namespace FloppyMaintenance;

using Microsoft.Win32.SafeHandles;
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

public class PhysicalDriveReader(string _physicalDeviceName)
{
	private const int FILE_FLAG_NO_BUFFERING = 0x20000000;
	private const int FILE_FLAG_SEQUENTIAL_SCAN = 0x08000000;
	private const int FILE_FLAG_OVERLAPPED = 0x40000000;
	private string physicalDeviceName = _physicalDeviceName;
	public VirtualFloppyManipulationRoutines virtualFloppyManipulationRoutines;
	public SafeFileHandle handle;
	FileStream stream;

	int bytesRead;

	public static class NativeMethods
	{
		[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
		public static extern SafeFileHandle CreateFile(
			string lpFileName,
			FileAccess dwDesiredAccess,
			FileShare dwShareMode,
			IntPtr lpSecurityAttributes,
			FileMode dwCreationDisposition,
			int dwFlagsAndAttributes,
			IntPtr hTemplateFile);
	}

	/// <summary>
	/// Opens a physical drive on windows and returns a handle
	/// </summary>
	/// <param name="drivePath">Path of physical drive (i.e. "\\\\.\\PhysicalDrive0")</param>
	/// <returns>open handle to file of physical drive</returns>
	/// <exception cref="IOException"></exception>
	public SafeFileHandle OpenPhysicalDrive(string drivePath)
	{
		// Without buffering, reads must start at sector-aligned offsets and use sector-multiple
		// lengths. The overlapped flag means the handle must be wrapped in an asynchronous
		// FileStream.
		const int FLAGS_AND_ATTRIBUTES = FILE_FLAG_NO_BUFFERING | FILE_FLAG_OVERLAPPED;
		stream = null;
		handle = NativeMethods.CreateFile(
			drivePath,
			FileAccess.Read,
			FileShare.ReadWrite,
			IntPtr.Zero,
			FileMode.Open,
			FLAGS_AND_ATTRIBUTES,
			IntPtr.Zero);

		if (handle.IsInvalid)
		{
			// Get the last Win32 error and throw an IOException with it.
			throw new IOException("Unable to access the drive.", new Win32Exception(Marshal.GetLastWin32Error()));
		}

		return handle;
	}

	public void Seek(FileStream fs, long offset, SeekOrigin origin)
	{
		fs.Seek(offset, origin);
	}

	public int ReadFromDrive(byte[] buffer, int position, int length, long offset)
	{
		bytesRead = 0;
		Task.Run(() => ReadFromDriveAsync(buffer, position, length, offset)).Wait();
		return bytesRead;
	}

	public async Task ReadFromDriveAsync(byte[] buffer, int position, int length, long offset)
	{
		// The async flag must match the overlapped flag used when the handle was opened. The stream
		// is kept for the handle, as disposing it would close the handle.
		FileStream fs = stream ??= new(handle, FileAccess.Read, 512, true);
		try
		{
			bytesRead = 0;
			const int sectorSize = 512;
			// Rounds the length up to whole 512-byte sectors so the read is accepted without
			// buffering, e.g. 700 becomes 1024.
			int alignedLength = ((length + sectorSize - 1) / sectorSize) * sectorSize;
			byte[] tempBuffer = new byte[alignedLength];

			// With no buffering, this offset should be a multiple of 512.
			fs.Seek(offset, SeekOrigin.Begin);
			bytesRead = await fs.ReadAsync(tempBuffer, 0, alignedLength);

			if (bytesRead > 0)
			{
				// Copy the desired length of data, or as much as was read, to the buffer
				for (int i = 0; i < Math.Min(length, bytesRead); i++)
				{
					buffer[position + i] = tempBuffer[i];
				}
			}
			else
			{
				Console.WriteLine("Failed to read data from the drive.");
			}
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message);
		}
	}
}
