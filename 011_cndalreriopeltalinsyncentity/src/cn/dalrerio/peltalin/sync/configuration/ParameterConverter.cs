/*
 * Declares two-way conversion between parameter objects and strings, with a type code guiding the
 * reverse direction.
 */
using System;

namespace cn.dalrerio.peltalin.sync.configuration
{
    public interface ParameterConverter
    {
        String convertToString(Object parameter);

        Object convertToObject(String value, String typeCode);
    }

}
