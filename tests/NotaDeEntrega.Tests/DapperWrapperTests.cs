/*
 * Gives each test its own temporary SQLite file holding two Clientes rows, one with a null
 * CondicionIVA, served by a TdsServer on a free port. Dispose stops that server and deletes the
 * file. The tests check three things: that queried rows map onto entities by column name, that an
 * SQLite error reaches the caller as a SqlException carrying SQLite's message, and that integer
 * results fill a nullable int.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using NotaDeEntrega.DA.Helpers;
using NotaDeEntregaGarleLin.Entities;
using Stubs.SqlServer;
using Xunit;

namespace NotaDeEntrega.Tests
{
    /// <summary>
    /// DapperWrapper against the SQL Server stand-in, on a SQLite file made for each test.
    /// </summary>
    public class DapperWrapperTests : IDisposable
    {
        /// <summary>
        /// TdsServer sends SQLite integers as bigint, so mapping into Cantidad needs a conversion
        /// from long to int?. The property name matches the alias used in the COUNT query.
        /// </summary>
        private class Stock
        {
            public int? Cantidad { get; set; }
        }

        /// <summary>
        /// GetTempFileName creates an empty file, and SQLite opens a zero-length file as a new,
        /// empty database.
        /// </summary>
        private readonly string file = Path.GetTempFileName();
        private readonly TdsServer server;
        private readonly string connection;

        public DapperWrapperTests()
        {
            using (SqliteConnection db = new SqliteConnection("Data Source=" + file))
            {
                db.Open();
                new SqliteCommand("CREATE TABLE Clientes (Nombre TEXT, Cuit TEXT, Domicilio TEXT, Localidad TEXT, CodigoPostal TEXT, CondicionIVA TEXT)", db).ExecuteNonQuery();
                AddCliente(db, "Ana", "20-1", "Calle 1", "Rosario", "2000", "RI");
                // Beto's last value is null, and AddCliente stores it as SQL NULL; the mapping
                // test expects it to come back as null.
                AddCliente(db, "Beto", "20-2", "Calle 2", "Salta", "4400", null);
            }
            // The server starts only after the setup connection is disposed; it opens its own
            // SQLite connection for each client connection.
            server = new TdsServer(file);
            connection = "Server=127.0.0.1," + server.Port + ";User Id=prueba;Password=prueba";
        }

        private static void AddCliente(SqliteConnection Db, params string[] Values)
        {
            SqliteCommand insert = new SqliteCommand("INSERT INTO Clientes VALUES (@p0, @p1, @p2, @p3, @p4, @p5)", Db);
            for (int i = 0; i < Values.Length; i++)
            {
                // A null value is replaced by DBNull.Value so that the column stores SQL NULL.
                insert.Parameters.AddWithValue("@p" + i, (object)Values[i] ?? DBNull.Value);
            }
            insert.ExecuteNonQuery();
        }

        public void Dispose()
        {
            // Stops the listener first, then deletes the file so that no database is left in the
            // temp folder.
            server.Dispose();
            File.Delete(file);
        }

        [Fact]
        public void QueryAndMapEntityReadClientes()
        {
            // ORDER BY fixes the order, so Ana is at index 0 and Beto at index 1.
            var rows = DapperWrapper.Query("SELECT * FROM Clientes ORDER BY Nombre", connection);
            Cliente[] clientes = DapperWrapper.MapEntity(new Cliente(), rows).ToArray();

            Assert.Equal(2, clientes.Length);
            Assert.Equal("Ana", clientes[0].Nombre);
            Assert.Equal("Rosario", clientes[0].Localidad);
            Assert.Equal("RI", clientes[0].CondicionIVA);
            Assert.Equal("4400", clientes[1].CodigoPostal);
            Assert.Null(clientes[1].CondicionIVA);
        }

        [Fact]
        public void QueryOnAMissingTableThrows()
        {
            // The missing table makes SQLite throw. TdsServer turns that into an ERROR token
            // carrying SQLite's message, which names the table.
            SqlException e = Assert.Throws<SqlException>(() => DapperWrapper.Query("SELECT * FROM Nada", connection));
            Assert.Contains("Nada", e.Message);
        }

        [Fact]
        public void MapEntityConvertsIntegersToNullableInt()
        {
            // COUNT(*) returns 2, and because all its values are integers, TdsServer types the
            // column as bigint.
            var rows = DapperWrapper.Query("SELECT COUNT(*) AS Cantidad FROM Clientes", connection);

            Assert.Equal(2, DapperWrapper.MapEntity(new Stock(), rows).Single().Cantidad);
        }
    }
}
