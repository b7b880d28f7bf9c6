// Imported by several entity files; no type of it is used there.
namespace ObneTo.Util
{
}
