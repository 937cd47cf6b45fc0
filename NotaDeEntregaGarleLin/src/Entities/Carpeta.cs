/*
 * Holds a Carpeta record as seven string properties over private fields; since FillEntityFromDTRow
 * matches by property name, these names are the column names a source row must carry.
 */
using NotaDeEntregaGarleLin;

namespace NotaDeEntregaGarleLin.Entities
{
    public class Carpeta
    {
        private string mDestinacion;
        private string mReferenca;
        private string mRefCliente;
        private string mFecha;
        private string mDocumento;
        private string mpesoBruto;
        private string mCuitCliente;

        public string Destinacion { get => mDestinacion; set => mDestinacion = value; }
        /// <summary>
        /// The column read for this value is Referencia, the property name, not the spelling of its
        /// backing field.
        /// </summary>
        public string Referencia { get => mReferenca; set => mReferenca = value; }
        public string RefCliente { get => mRefCliente; set => mRefCliente = value; }
        /// <summary>
        /// Fecha is text, so a filling row must hold a string here rather than a date.
        /// </summary>
        public string Fecha { get => mFecha; set => mFecha = value; }
        public string Documento { get => mDocumento; set => mDocumento = value; }
        public string PesoBruto { get => mpesoBruto; set => mpesoBruto = value; }
        public string CuitCliente { get => mCuitCliente; set => mCuitCliente = value; }
    }
}
