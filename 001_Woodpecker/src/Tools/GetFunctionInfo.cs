/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace Woodpecker.Tools
{
    class GetFunctionInfo
    {
        public GetFunctionInfo()
        {
        }
    }
}
