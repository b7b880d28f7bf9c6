// Namespaces that files of this part import and that hold nothing yet.
namespace cn.dalrerio.peltalin.checkout.model
{
    internal static class ModelNamespace { }
}

namespace cn.dalrerio.peltalin.checkout.service
{
    internal static class ServiceNamespace { }
}

namespace cn.dalrerio.peltalin.checkout.discount.process
{
    internal static class ProcessNamespace { }
}

namespace cn.dalrerio.peltalin.checkout.util.print.rule.promotion
{
    internal static class PrintRulePromotionNamespace { }
}
