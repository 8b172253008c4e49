// Imported by existing files but holding no type yet; declared so that the import resolves.
namespace FennoLio.Core.WA
{
}
