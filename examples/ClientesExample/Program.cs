/*
 * Creates a fresh SQLite file with two client rows and serves it through TdsServer, so
 * DapperWrapper can read it with a SQL Server connection string and map the rows onto Cliente. It
 * then prints the SELECT and INSERT text that ReflectiveQueryCreator builds from the attributes of
 * a small nested entity. The setup connection is closed before the server opens, and the server is
 * disposed once the clients are printed.
 */
using System;
using System.IO;
using Mono.Data.Sqlite;
using NotaDeEntrega.DA.Helpers;
using NotaDeEntregaGarleLin.Entities;
using Stubs.SqlServer;

namespace ClientesExample
{
    /// <summary>
    /// Reads the clients of a SQLite file through the SQL Server stand-in, then prints the SELECT
    /// and INSERT that ReflectiveQueryCreator builds for a small entity.
    /// </summary>
    class Program
    {
        /// <summary>
        /// The attributes alone pick the columns. Id is only selectable and Nombre is both, so the
        /// printed SELECT should list Id and Nombre, and the INSERT only Nombre, as QueryTests
        /// expects for the same attributes.
        /// </summary>
        class Transportista : IReflectiveEntity
        {
            public string TableName { get { return "Transportistas"; } }

            [Selectable]
            public int Id { get; set; }

            [Selectable, Insertable]
            public string Nombre { get; set; }
        }

        static void Main()
        {
            string file = Path.Combine(Path.GetTempPath(), "clientes-example.db");
            // Removes the database from an earlier run so that CREATE TABLE does not hit an
            // existing table; File.Delete does nothing when the file is absent.
            File.Delete(file);
            using (SqliteConnection db = new SqliteConnection("Data Source=" + file))
            {
                db.Open();
                new SqliteCommand("CREATE TABLE Clientes (Nombre TEXT, Cuit TEXT, Domicilio TEXT, Localidad TEXT, CodigoPostal TEXT, CondicionIVA TEXT)", db).ExecuteNonQuery();
                string[][] clientes =
                {
                    new[] { "Acme SA", "30-11111111-1", "San Martin 100", "Rosario", "2000", "RI" },
                    new[] { "Fletes Sur SRL", "30-22222222-2", "Belgrano 20", "Salta", "4400", "Monotributo" }
                };
                foreach (string[] values in clientes)
                {
                    // Each row array must hold exactly six values, bound in order to @p0 through
                    // @p5.
                    SqliteCommand insert = new SqliteCommand("INSERT INTO Clientes VALUES (@p0, @p1, @p2, @p3, @p4, @p5)", db);
                    for (int i = 0; i < values.Length; i++)
                    {
                        insert.Parameters.AddWithValue("@p" + i, values[i]);
                    }
                    insert.ExecuteNonQuery();
                }
            }

            using (TdsServer server = new TdsServer(file))
            {
                // TdsServer takes any login, so the user and password only have to be present;
                // Port is the free port its listener got.
                string connection = "Server=127.0.0.1," + server.Port + ";User Id=ejemplo;Password=ejemplo";
                var rows = DapperWrapper.Query(QueryBuilder.Select("Clientes"), connection);
                foreach (Cliente c in DapperWrapper.MapEntity(new Cliente(), rows))
                {
                    Console.WriteLine(c.Nombre + " | " + c.Cuit + " | " + c.Localidad);
                }
            }

            Transportista t = new Transportista { Id = 1, Nombre = "Fletes Sur SRL" };
            // Going by QueryTests, the LIKE value is sent as "%Sur%" and the clause is "(Nombre
            // LIKE @Nombre)".
            Console.WriteLine(ReflectiveQueryCreator.Select(t, new SqlParam("Nombre", "Sur", SqlComparision.Like)).QueryString);
            Console.WriteLine(ReflectiveQueryCreator.Insert(t).QueryString);
        }
    }
}
