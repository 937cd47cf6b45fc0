/*
 * Copies DataRow columns into an entity's same-named public properties by reflection; ChangeType
 * separately converts a value toward a property type.
 */
using System;
using System.Reflection;

namespace NotaDeEntregaGarleLin
{
    internal class Param : Attribute
    {
        public Param()
        {
        }
    }

    public static class EntitiesHelper
    {
        public static T FillEntityFromDTRow<T>(T Entity, System.Data.DataRow DR) where T : new()
        {
            var properties = Entity.GetType().GetProperties();
            foreach (PropertyInfo x in properties)
            {
                // Every property needs a column of its exact name, or the row indexer throws;
                // values are assigned unconverted, so their types must fit.
                x.SetValue(Entity, DR[x.Name]);
            }
            return Entity;
        }

        /// <summary>
        /// Converts a non-null value to the property's type; a Nullable&lt;T&gt; property gets a T.
        /// </summary>
        public static object ChangeType(object Val, Type PropertyType)
        {
            return Convert.ChangeType(Val, Nullable.GetUnderlyingType(PropertyType) ?? PropertyType);
        }
    }
}
