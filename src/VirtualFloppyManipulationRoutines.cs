namespace FloppyMaintenance;

/// <summary>
/// Routines which work on a Floppy Disc image.
/// </summary>
public class VirtualFloppyManipulationRoutines
{
}
