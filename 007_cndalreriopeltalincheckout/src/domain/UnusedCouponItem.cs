using System;
using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.vo;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.data;

namespace cn.dalrerio.peltalin.checkout.domain
{
    public class UnusedCouponItem
    {
    }
}
