/*
 * Holds a Cliente record as six string properties over private fields, fillable by
 * FillEntityFromDTRow from a row whose columns carry these property names and hold strings.
 */
using NotaDeEntregaGarleLin;

namespace NotaDeEntregaGarleLin.Entities
{
    public class Cliente
    {
        private string mNombre;
        private string mCuit;
        private string mDomicilio;
        private string mLocalidad;
        private string mCodigoPostal;
        private string mCondicionIVA;

        public string Nombre { get => mNombre; set => mNombre = value; }
        /// <summary>
        /// Cuit is text, so the value is kept exactly as given, with any leading zeros or
        /// separators.
        /// </summary>
        public string Cuit { get => mCuit; set => mCuit = value; }
        public string Domicilio { get => mDomicilio; set => mDomicilio = value; }
        public string Localidad { get => mLocalidad; set => mLocalidad = value; }
        public string CodigoPostal { get => mCodigoPostal; set => mCodigoPostal = value; }
        public string CondicionIVA { get => mCondicionIVA; set => mCondicionIVA = value; }
    }
}
