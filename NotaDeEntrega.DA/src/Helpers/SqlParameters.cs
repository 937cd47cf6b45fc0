using System.ComponentModel;
using System.Linq;

namespace NotaDeEntrega.DA.Helpers
{
    /// <summary>
    /// A clause condition as seen by the WHERE builder: column name, value and the AND/OR that
    /// follows it.
    /// </summary>
    public interface IParam
    {
        string Name { get; set; }
        object Value { get; set; }
        SqlClauseSeparator Separator { get; set; }
    }

    /// <summary>
    /// One WHERE condition; Name is the column name and the Dapper parameter name, numbered when
    /// the query already has a parameter of that name.
    /// </summary>
    public class SqlParam : IParam
    {
        /// <summary>
        /// Nombre del parámetro
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Valor del parámetro
        /// </summary>
        public object Value { get; set; }
        /// <summary>
        /// Comparación que se utilizará
        /// </summary>
        public SqlComparision Comparision { get; set; }
        /// <summary>
        /// Separador de claúsula (AND por defecto)
        /// </summary>
        public SqlClauseSeparator Separator { get; set; }
        /// <summary>
        /// Constructor del parámetro
        /// </summary>
        public SqlParam(string Name, object Value, SqlComparision Comparision = SqlComparision.Equal, SqlClauseSeparator Separator = SqlClauseSeparator.AND)
        {
            // Name is concatenated into the SQL text unescaped, while Value always travels as a
            // parameter.
            this.Name = Name;
            this.Value = Value;
            this.Comparision = Comparision;
            this.Separator = Separator;
        }

        /// <summary>
        /// Constructor alternativo del parámetro SQL
        /// </summary>
        public SqlParam(object Value, SqlComparision Comparision = SqlComparision.Equal, SqlClauseSeparator Separator = SqlClauseSeparator.AND)
        {           
            // Name stays null here, so a parameter built this way yields an empty column name in
            // the generated clause.
            this.Value = Value;
            this.Comparision = Comparision;
            this.Separator = Separator;
        }


        # region Explicit Interface Implementations

        /// <summary>
        /// Explicit IParam.Value forwards to the public Value, so both views share one stored
        /// value.
        /// </summary>
        object IParam.Value
        {
            get { return Value; }
            set { Value = value; }
        }
        # endregion
    }
    /// <summary>
    /// Comparaciones SQL más comunes
    /// </summary>
    public enum SqlComparision
    {
        /// <summary>
        /// The Description text is the SQL operator written into the query, so changing it changes
        /// the generated SQL.
        /// </summary>
        [Description("=")]
        Equal,
        [Description("<>")]
        NotEqual,
        [Description(">")]
        GreaterThan,
        [Description(">=")]
        GreaterThanOrEqualTo,
        [Description("<")]
        LesserThan,
        [Description("<=")]
        LesserThanOrEqualTo,
        /// <summary>
        /// Like values are wrapped in % on both sides when the parameter is added.
        /// </summary>
        [Description("LIKE")]
        Like
    }

    /// <summary>
    /// Enumerable de separadores SQL de claúsula
    /// </summary>
    public enum SqlClauseSeparator
    {
        /// <summary>
        /// The Description matches the member name; the builder writes the member name itself
        /// followed by a space.
        /// </summary>
        [Description("AND")]
        AND,
        [Description("OR")]
        OR
    }
}
