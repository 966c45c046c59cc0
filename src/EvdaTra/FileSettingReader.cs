/*
 * Declares a public class that has no members.
 */
using System.Xml.Serialization;

namespace EvdaTra;


public class FileSettingReader
{
}
