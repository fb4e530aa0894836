/*
 * File filter choices: pictures, files or all, with Pictures as the default.
 */
namespace CalvaTia.Records
{
    public enum Enum_Files_Types { Pictures, Files, All }
}
