/*
 * Runs SQL through Dapper as dynamic rows and copies each row into a new typed entity, setting
 * every public property from the column with the same name.
 */
using Dapper;
using NotaDeEntrega.DA;
using NotaDeEntregaGarleLin;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Dynamic;

namespace NotaDeEntrega.DA.Helpers
{
    public class DapperWrapper
    {
        public static IEnumerable<T> MapEntity<T>(T Entity, dynamic DapperResult) where T : new()
        {
            List<T> RetList = new List<T>();

            // Only Entity's runtime type is used, as a template; its property values are never
            // read.
            var EntityProps = Entity.GetType().GetProperties();

            foreach (dynamic dr in DapperResult)
            {
                T item = new T();

                foreach (var Prop in EntityProps)
                {
                    IDictionary<string, object> p = (IDictionary<string, object>)dr;
                    object Val = p[Prop.Name];

                    // Null columns are skipped, leaving the property at its new T() default.
                    if (Val == null)
                        continue;

                    Prop.SetValue(item, EntitiesHelper.ChangeType(Val, Prop.PropertyType));
                }
                RetList.Add(item);
            }
            return RetList;
        }

        public static IEnumerable<dynamic> Query(string QueryString, string ConnectionString)
        {
            using (IDbConnection cnn = new SqlConnection(ConnectionString))
            {
                // Dapper buffers rows by default, so they are read before the connection is
                // disposed.
                return cnn.Query(QueryString);
            }
        }
    }
}
