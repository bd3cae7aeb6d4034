namespace FloppyMaintenance;

/// <summary>
/// Information on Physical Discs detected to be attached to the system running this program.
/// </summary>
public class PhysicalDriveInfo
{
	public string deviceID;
	public string model;
	public string manufacturer;
	/// <summary>
	/// Total size in bytes, as reported by the Win32_DiskDrive Size property, or 0 when it reports
	/// none (a drive without media).
	/// </summary>
	public ulong size;
}
