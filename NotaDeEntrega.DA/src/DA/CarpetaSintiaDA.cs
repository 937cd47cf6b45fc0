using System;

namespace NotaDeEntrega.DA.DA
{
    /// <summary>
    /// Handed out once by SqlFactoryDA; keeps the connection string it is built with.
    /// </summary>
    public class CarpetaSintiaDA
    {
        private String connection;

        public CarpetaSintiaDA(String connection)
        {
            this.connection = connection;
        }
    }
}
