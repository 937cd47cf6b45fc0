using System;

namespace NotaDeEntrega.DA.DA
{
    /// <summary>
    /// Handed out once by SqlFactoryDA; keeps the connection string it is built with.
    /// </summary>
    public class PlantillaDA
    {
        private String connection;

        public PlantillaDA(String connection)
        {
            this.connection = connection;
        }
    }
}
