// Imported by several entity files; no type of it is used there.
namespace cn.dalrerio.peltalin.common.constants
{
}
