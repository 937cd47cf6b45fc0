using System;

namespace NotaDeEntrega.DA.DA
{
    /// <summary>
    /// Handed out once by SqlFactoryDA; keeps the connection string it is built with.
    /// </summary>
    public class GuardarDA
    {
        private String connection;

        public GuardarDA(String connection)
        {
            this.connection = connection;
        }
    }
}
