/*
 * An enumeration in Ixrano.Scop.IO that declares no named values.
 */
namespace Ixrano.Scop.IO
{
    public enum LanguageForSelection
    {
    }
}
