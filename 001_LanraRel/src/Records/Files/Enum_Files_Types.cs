namespace LanraRel.Records.Files
{
    /// <summary>
    /// All is a value for selecting both kinds, not a third kind of file.
    /// </summary>
    public enum Enum_Files_Types { Photos, Files, All }
}
