namespace Dolinay
{
    /// <summary>
    /// Drive event handler delegate
    /// </summary>
    public delegate void DriveDetectorEventHandler(object sender, DriveDetectorEventArgs e);
}
