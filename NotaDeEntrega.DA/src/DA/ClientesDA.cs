using System;

namespace NotaDeEntrega.DA.DA
{
    /// <summary>
    /// Handed out once by SqlFactoryDA; keeps the connection string it is built with.
    /// </summary>
    public class ClientesDA
    {
        private String connection;

        public ClientesDA(String connection)
        {
            this.connection = connection;
        }
    }
}
