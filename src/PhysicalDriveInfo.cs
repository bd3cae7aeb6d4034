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
	/// Total size in bytes, as reported by the Win32_DiskDrive Size property.
	/// </summary>
	public ulong size;
}
