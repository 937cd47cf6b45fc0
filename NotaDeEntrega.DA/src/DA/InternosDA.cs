using System;

namespace NotaDeEntrega.DA.DA
{
    /// <summary>
    /// Handed out once by SqlFactoryDA; keeps the connection string it is built with.
    /// </summary>
    public class InternosDA
    {
        private String connection;

        public InternosDA(String connection)
        {
            this.connection = connection;
        }
    }
}
