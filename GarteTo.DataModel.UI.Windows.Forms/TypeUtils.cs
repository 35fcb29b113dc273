/*
 * Tests whether a type is the given type or derives from it.
 */
using System;

namespace GarteTo.DataModel.UI.Windows.Forms
{
    internal static class TypeUtils
    {
        internal static bool IsDerived(Type type, Type destinationType)
        {
            // IsSubclassOf is false when both types are identical, so equality is checked first.
            return type == destinationType || type.IsSubclassOf(destinationType);
        }
    }
}
