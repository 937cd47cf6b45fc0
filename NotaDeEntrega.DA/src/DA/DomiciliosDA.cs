using System;

namespace NotaDeEntrega.DA.DA
{
    /// <summary>
    /// Handed out once by SqlFactoryDA; keeps the connection string it is built with.
    /// </summary>
    public class DomiciliosDA
    {
        private String connection;

        public DomiciliosDA(String connection)
        {
            this.connection = connection;
        }
    }
}
