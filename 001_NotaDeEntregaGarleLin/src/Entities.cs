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
        /// <summary>
        /// Every public property of the runtime type must have a same-named column, or the row
        /// indexer throws. A DBNull value in a string property also throws.
        /// </summary>
        public static T FillEntityFromDTRow<T>(T Entity, System.Data.DataRow DR) where T : new()
        {
            var properties = Entity.GetType().GetProperties();
            foreach (PropertyInfo x in properties)
            {
                x.SetValue(Entity, DR[x.Name]);
            }
            return Entity;
        }
    }
}
