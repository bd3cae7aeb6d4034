using System;

namespace FloppyMaintenance;

/// <summary>
/// Detail variables and methods for files which can be copied to and from a Floppy Disc image.
/// </summary>
public class FileToCopy
{
	/// <summary>
	/// Plain data holder; callers set every field, and nothing here checks that they agree with
	/// each other.
	/// </summary>
	public bool fileExists;
	public string filename;
	public string safeFilename;
	public int requiredNumberOfClusters;
	public long fileSize;
	public bool skipCopy;
	public DateTime created;
	public DateTime modified;
}
