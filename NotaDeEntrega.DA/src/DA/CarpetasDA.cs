using System;

namespace NotaDeEntrega.DA.DA
{
    /// <summary>
    /// Handed out once by SqlFactoryDA; keeps the connection string it is built with.
    /// </summary>
    public class CarpetasDA
    {
        private String connection;

        public CarpetasDA(String connection)
        {
            this.connection = connection;
        }
    }
}
