using System;

namespace NotaDeEntrega.DA.Helpers
{
    /// <summary>
    /// Marks a property that ReflectiveQueryCreator.Select lists as a column.
    /// </summary>
    public class Selectable : Attribute
    {
        public Selectable()
        {
        }
    }

    /// <summary>
    /// Marks a property that ReflectiveQueryCreator.Insert and Update write as a column.
    /// </summary>
    public class Insertable : Attribute
    {
        public Insertable()
        {
        }
    }
}
