using System;

namespace NotaDeEntrega.DA.DA
{
    /// <summary>
    /// Handed out once by SqlFactoryDA; keeps the connection string it is built with.
    /// </summary>
    public class TransportistasDA
    {
        private String connection;

        public TransportistasDA(String connection)
        {
            this.connection = connection;
        }
    }
}
