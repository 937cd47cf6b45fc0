using System;

namespace NotaDeEntrega.DA.DA
{
    /// <summary>
    /// Handed out once by SqlFactoryDA; keeps the connection string it is built with.
    /// </summary>
    public class HistoricoDA
    {
        private String connection;

        public HistoricoDA(String connection)
        {
            this.connection = connection;
        }
    }
}
