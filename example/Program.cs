/*
 * Lists each enumerated drive, reads its first 512-byte sector from position zero and prints the
 * drive's details with that sector's OEM name.
 */
using System;
using System.Text;
using FloppyMaintenance;

PhysicalDriveEnumerator enumerator = new();
enumerator.EnumerateDrives();
foreach (PhysicalDriveInfo drive in enumerator.physicalDrives)
{
	PhysicalDriveReader reader = new(drive.deviceID);
	reader.OpenPhysicalDrive(drive.deviceID);
	byte[] bootSector = new byte[512];
	int bytesRead = reader.ReadFromDrive(bootSector, 0, 512, 0);
	// Bytes 3 to 10 of a boot sector.
	Console.WriteLine($"{drive.deviceID}\t{drive.model}\t{drive.manufacturer}\t{drive.size} bytes\tread {bytesRead}\tOEM name \"{Encoding.ASCII.GetString(bootSector, 3, 8)}\"");
}
