using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace NotaDeEntrega.DA.Helpers
{
    /// <summary>
    /// Builds SELECT, INSERT and UPDATE statements from the Selectable and Insertable attributes of
    /// an entity's public properties.
    /// </summary>
    public class ReflectiveQueryCreator
    {
        /// <summary>
        /// Retorna un query compatible con Dapper utilizando la estructura de la clase list
        /// </summary>
        public static Query Select(IReflectiveEntity Entity)
        {
            var PropCollection = Entity.GetType()
                .GetProperties()
                .Where(x => Attribute.IsDefined(x, typeof(Selectable)));

            // With no Selectable properties the query falls back to every column; the trailing
            // space keeps a later " WHERE " well separated.
            if (!PropCollection.Any()) //Si no existen atributos marcados como Selectable, se seleccionam todos los datos del query
            {
                return new Query() { QueryString = "SELECT * FROM " + Entity.TableName + " " };
            }

            var ret = "SELECT ";

            ret = PropComma(PropCollection.Select(x => x.Name), ret);
            ret += " ";
                
            //Aquí se tiene que añadir el nombre de la tabla
            ret += "FROM " + Entity.TableName;
            
            return  new Query() { QueryString = ret };
        }
        /// <summary>
        /// Retorna un query compatible con Dapper utilizando la estructura de la clase list y un WHERE implícito
        /// </summary>
        public static Query Select(IReflectiveEntity Entity, params SqlParam[] Params)
        {
            // Params must not be empty: AppendWhere trims 5 characters after " WHERE ", which
            // would cut into the table name.
            Query ret = Select(Entity);
            AppendWhere(ret, Params);
            return ret;
        }
        /// <summary>
        /// Retorna un query compatible con Dapper utilizando la estructura de la clase list marcada como Insertable
        /// </summary>
        public static Query Insert(IReflectiveEntity Entity)
        {
            // INSERT needs at least one Insertable property, otherwise the trims remove "(" and
            // the query is malformed.
            var PropCollection = Entity.GetType()
                .GetProperties()
                .Where(x => Attribute.IsDefined(x, typeof(Insertable)));

            Query ret = new Query();

            ret.QueryString = "INSERT INTO " + Entity.TableName + " (";

            // Column list and VALUES list iterate the same filtered sequence, so columns and
            // placeholders stay in the same order.
            ret.QueryString = PropComma(PropCollection.Select(x => x.Name), ret.QueryString);

            ret.QueryString += ") VALUES (";

            foreach (PropertyInfo x in PropCollection)
            {
                ret.QueryString += "@" + x.Name + ", ";
                ret.Parameters.Add(x.Name, x.GetValue(Entity));
            }

            // Removes the final ", " before closing the VALUES list.
            ret.QueryString = ret.QueryString.Substring(0, ret.QueryString.Length - 2) + ")";

            return ret;
        }
        /// <summary>
        /// Retorna un query compatible con Dapper utilizando la estructura de la clase list y un WHERE implicit
        /// </summary>
        public static Query Update(IReflectiveEntity Entity, params SqlParam[] Params)
        {
            // Without Params the UPDATE is unfiltered and applies to every row of the table.
            Query ret = Update(Entity);
            AppendWhere(ret, Params);
            return ret;
        }
        /// <summary>
        /// Retorna un query compatible con Dapper utilizando la estructura de la clase list marcada como Insertable
        /// </summary>
        public static Query Update(IReflectiveEntity Entity)
        {
            // UPDATE sets the same Insertable properties that INSERT writes, including any key
            // marked Insertable.
            var PropCollection = Entity.GetType()
                .GetProperties()
                .Where(x => Attribute.IsDefined(x, typeof(Insertable)));

            Query ret = new Query();

            ret.QueryString = "UPDATE " + Entity.TableName + " SET ";

            foreach (PropertyInfo x in PropCollection)
            {
                ret.QueryString += x.Name + " = @" + x.Name + ", ";
                ret.Parameters.Add(x.Name, x.GetValue(Entity));
            }

            ret.QueryString = ret.QueryString.Substring(0, ret.QueryString.Length - 2);

            return ret;
        }

        /// <summary>
        /// Helper que se encarga de meter las propiedades de un objeto PropertyInfo en un query
        /// </summary>
        private static string PropComma(IEnumerable<string> Props, string QueryToAppend)
        {
            foreach (var x in Props)
            {
                QueryToAppend += x + ", ";
            }

            // Cuts the trailing ", "; with no names it removes the last two characters of the
            // input instead.
            return QueryToAppend.Substring(0, QueryToAppend.Length - 2);
        }

        /// <summary>
        /// Agregar cláusulas WHERE al query base
        /// </summary>
        private static void AppendWhere(Query Query, params SqlParam[] Params) {
            // Conditions are joined left to right with no added grouping, so mixing AND and OR
            // follows SQL precedence.
            Query.QueryString += " WHERE ";

            foreach(SqlParam p in Params)
            {
                AppendWhereParams(Query, p);
            }

            SqlParam last = Params.LastOrDefault();
            // Each clause ends in its separator plus a space: "OR " is 3 characters and "AND " is
            // 4, plus the space left after ")", hence 4 or 5.
            int trim = last != null && last.Separator == SqlClauseSeparator.OR ? 4 : 5;

            Query.QueryString = Query.QueryString.Substring(0, Query.QueryString.Length - trim);
        }
        /// <summary>
        /// Insertar parámetros en el Where
        /// </summary>
        private static void AppendWhereParams(Query Query, params SqlParam[] Params)
        {
            foreach (SqlParam p in Params)
            {
                // A column already bound in this query (an earlier clause or an UPDATE's SET) gets
                // a numbered parameter name, so each clause keeps its own value.
                string ParamName = p.Name;
                for (int i = 2; Query.Parameters.ParameterNames.Contains(ParamName); i++)
                    ParamName = p.Name + i;

                Query.QueryString += "(" + p.Name + " " + p.Comparision.ToDescriptionString() + " @" + ParamName + ") ";

                if (p.Comparision == SqlComparision.Like)
                    Query.Parameters.Add(ParamName, "%" + p.Value + "%");
                else
                    Query.Parameters.Add(ParamName, p.Value);

                // Enum ToString gives the member name, which equals the SQL keyword here.
                Query.QueryString += p.Separator + " ";
            }
        }
    }
}
