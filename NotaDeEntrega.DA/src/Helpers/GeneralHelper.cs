/*
 * Returns an enum value's [Description] text, such as "LIKE" for SqlComparision.Like, found
 * through the field its ToString() names, or empty when absent.
 */
using System.ComponentModel;
using System.Reflection;

namespace NotaDeEntrega.DA.Helpers
{
    public static class GeneralHelper
    {
        public static string ToDescriptionString(this object Val)
        {
            DescriptionAttribute[] attributes = (DescriptionAttribute[])Val.GetType().GetField(Val.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : string.Empty;
        }
    }
}
