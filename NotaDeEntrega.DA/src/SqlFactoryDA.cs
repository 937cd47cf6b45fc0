/*
 * Serves one shared instance per data-access class, each built lazily on the first request with
 * the connection string passed to that call. Every getter follows the same pattern on its own
 * static field, so the instances are independent: fetching one never creates another, and nothing
 * here resets a field back to null once it is set.
 */
using System;
using NotaDeEntrega.DA.DA;

namespace NotaDeEntrega.DA
{
    public class SqlFactoryDA 
    {
        /// <summary>
        /// Null marks a class not yet requested; after its first getter call the field holds that
        /// instance for the life of the process.
        /// </summary>
        private static PlantillaDA _PlantillaDA=null;
        private static CarpetasDA _carpetaDA = null;
        private static UpdateDA _updateDA = null;
        private static CarpetaSintiaDA _CarpetaSintiaDA = null;
        private static InternosDA _internosDA = null;
        private static ClientesDA _clienteDA = null;
        private static DomiciliosDA _domicilioDA = null;
        private static TransportistasDA _transportistasDA = null;
        private static GuardarDA _guardarDA = null;
        private static HistoricoDA _historicoDA = null;

        public static PlantillaDA getPlantillaDA(String connection)
        {            
            // Example: getPlantillaDA(a) then getPlantillaDA(b) returns the same object both
            // times, built with a; b is never used.
            if (_PlantillaDA == null) {
                _PlantillaDA = new PlantillaDA(connection);                
            }
            return _PlantillaDA;
        }       
        public static UpdateDA getUpdateDA(String connection)
        {
            if (_updateDA == null)
            {
                _updateDA = new UpdateDA(connection);
            }
            return _updateDA;
        }
        public static CarpetasDA getCarpetaDA(String connection)
        {
            if (_carpetaDA == null)
            {
                _carpetaDA = new CarpetasDA(connection);
            }
            return _carpetaDA;
        }

        public static CarpetaSintiaDA getCarpetaSintiaDA(String connection)
        {
            if (_CarpetaSintiaDA == null)
            {
                _CarpetaSintiaDA = new CarpetaSintiaDA(connection);
            }
            return _CarpetaSintiaDA;
        }
        public static InternosDA getInternosDA(String connection)
        {
            if (_internosDA == null)
            {
                _internosDA = new InternosDA(connection);
            }
            return _internosDA;
        }
        public static ClientesDA getClienteDA(String connection)
        {
            if (_clienteDA== null)
            {
                _clienteDA = new ClientesDA(connection);
            }
            return _clienteDA;
        }
        public static DomiciliosDA getDomiciliosDA(String connection)
        {
            if (_domicilioDA == null)
            {
                _domicilioDA = new DomiciliosDA(connection);
            }
            return _domicilioDA;
        }

        public static TransportistasDA getTransportistasDA(String connection)
        {
            if (_transportistasDA == null)
            {
                _transportistasDA = new TransportistasDA(connection);
            }
            return _transportistasDA;
        }
        /// <summary>
        /// The connection argument is read only when the field is still null, so a caller cannot
        /// switch databases through these getters after first use.
        /// </summary>
        public static GuardarDA getGuardarDA(String connection)
        {
            if (_guardarDA == null)
            {
                _guardarDA = new GuardarDA(connection);
            }
            return _guardarDA;
        }
        public static HistoricoDA getHistoricoDA(String connection)
        {
            // Once set, this field is never cleared here, so the first HistoricoDA is returned on
            // every later call.
            if (_historicoDA == null)
            {
                _historicoDA = new HistoricoDA(connection);
            }
            return _historicoDA;
        }
    }
}
