using Dapper;

namespace NotaDeEntrega.DA.Helpers
{
    /// <summary>
    /// Pairs the SQL text with its Dapper parameters so both can be built up step by step.
    /// </summary>
    public class Query
    {
        /// <summary>
        /// Query a ejecutar
        /// </summary>
        public string QueryString
        {
            get;
            set;
        }

        /// <summary>
        /// Parametros para Dapper
        /// </summary>
        public DynamicParameters Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }

        /// <summary>
        /// Initialised eagerly so builders can call Parameters.Add without creating the collection
        /// first.
        /// </summary>
        private DynamicParameters parameters = new DynamicParameters();
    }
}
