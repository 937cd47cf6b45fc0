/*
 * Checks that EntitiesHelper.FillEntityFromDTRow copies DataRow columns into properties of the
 * same name and throws ArgumentException when one of them is absent. It also checks that
 * SqlFactoryDA keeps handing out the ClienteDA it created first, whatever connection string later
 * calls pass.
 */
using System;
using System.Data;
using NotaDeEntrega.DA;
using NotaDeEntregaGarleLin;
using NotaDeEntregaGarleLin.Entities;
using Xunit;

namespace NotaDeEntrega.Tests
{
    public class EntityTests
    {
        /// <summary>
        /// Builds a row, not added to its table, whose value in each column is the column name plus
        /// "-valor". For example, Cuit holds "Cuit-valor", so each assertion shows which column a
        /// property came from.
        /// </summary>
        private static DataRow Row(params string[] Columns)
        {
            DataTable table = new DataTable();
            foreach (string c in Columns)
            {
                table.Columns.Add(c);
            }
            DataRow row = table.NewRow();
            foreach (string c in Columns)
            {
                row[c] = c + "-valor";
            }
            return row;
        }

        [Fact]
        public void FillEntityFromDTRowCopiesEachColumnByName()
        {
            Cliente c = EntitiesHelper.FillEntityFromDTRow(new Cliente(),
                Row("Nombre", "Cuit", "Domicilio", "Localidad", "CodigoPostal", "CondicionIVA"));
            Assert.Equal("Nombre-valor", c.Nombre);
            Assert.Equal("CondicionIVA-valor", c.CondicionIVA);

            Carpeta k = EntitiesHelper.FillEntityFromDTRow(new Carpeta(),
                Row("Destinacion", "Referencia", "RefCliente", "Fecha", "Documento", "PesoBruto", "CuitCliente"));
            Assert.Equal("Referencia-valor", k.Referencia);
            Assert.Equal("PesoBruto-valor", k.PesoBruto);
        }

        [Fact]
        public void FillEntityFromDTRowThrowsWhenAColumnIsMissing()
        {
            // The row has only Nombre and Cuit, so the remaining Cliente columns are missing.
            Assert.Throws<ArgumentException>(() =>
                EntitiesHelper.FillEntityFromDTRow(new Cliente(), Row("Nombre", "Cuit")));
        }

        [Fact]
        public void FactoryKeepsTheFirstInstance()
        {
            // Neither string is ever connected to. The second call gets the first instance, so
            // "Server=dos" is ignored, and the instance is shared by every later caller in the
            // process.
            var first = SqlFactoryDA.getClienteDA("Server=uno");
            Assert.NotNull(first);
            Assert.Same(first, SqlFactoryDA.getClienteDA("Server=dos"));
        }
    }
}
