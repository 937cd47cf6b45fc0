namespace NotaDeEntrega.DA.Helpers
{
    /// <summary>
    /// Creador de queries de forma rudimentaria
    /// </summary>
    public static class QueryBuilder
    {
        /// <summary>
        /// Crea un query bajo la forma: SELECT * FROM TABLENAME
        /// </summary>
        /// <param name="TableName">El nombre de la tabla</param>
        public static string Select(string TableName)
        {
            // TableName is concatenated as-is, so it must come from code, not from user input.
            return "SELECT * FROM " + TableName;
        }
        /// <summary>
        /// Crea un query bajo la forma: SELECT FIELDS FROM TABLENAME
        /// </summary>
        public static string Select(string TableName, string Fields)
        {
            // Fields is inserted verbatim, for example "Id, Nombre" gives "SELECT Id, Nombre FROM
            // Tabla".
            return "SELECT " + Fields + " FROM " + TableName;
        }
    }
}
