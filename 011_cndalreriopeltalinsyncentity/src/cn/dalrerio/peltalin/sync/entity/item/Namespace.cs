// Imported by several entity files; no type of it is used there.
namespace cn.dalrerio.peltalin.sync.entity.item
{
}
