using System;

namespace NotaDeEntrega.DA.DA
{
    /// <summary>
    /// Handed out once by SqlFactoryDA; keeps the connection string it is built with.
    /// </summary>
    public class UpdateDA
    {
        private String connection;

        public UpdateDA(String connection)
        {
            this.connection = connection;
        }
    }
}
