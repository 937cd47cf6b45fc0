namespace NotaDeEntrega.DA.Helpers
{
    /// <summary>
    /// Interface para las entidades compatibles con el ReflectiveQueryCreator
    /// </summary>
    public interface IReflectiveEntity
    {
        /// <summary>
        /// El nombre de la tabla como aparece en la base de datos
        /// </summary>
        string TableName { get; }
    }
}
