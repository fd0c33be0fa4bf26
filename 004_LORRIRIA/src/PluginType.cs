using System;
namespace LORRIRIA
{
    //Enum for holding types of plugins which are supported
    public enum PluginType
    {
        /// <summary>
        /// XSLT is 0, the default value of an unassigned PluginType.
        /// </summary>
        XSLT,
        DotNet,
        BuiltInFunction,
        Undefined
    }
}
