/*
 * Declares a public class that has no members.
 */
namespace EvdaTra;

public class FileSettings
{
}
