/*
 * Pins the exact SQL text and parameter values produced by QueryBuilder and
 * ReflectiveQueryCreator. Producto covers each mix of attributes: Id is select-only, Nombre has
 * both, Precio is insert-only and Oculto has neither. Tabla has none at all. The tests cover
 * SELECT column lists, WHERE clauses joined by their separators, renaming of parameters whose
 * names collide, INSERT and UPDATE.
 */
using NotaDeEntrega.DA.Helpers;
using Xunit;

namespace NotaDeEntrega.Tests
{
    public class QueryTests
    {
        private class Producto : IReflectiveEntity
        {
            public string TableName { get { return "Productos"; } }

            [Selectable]
            public int Id { get; set; }

            [Selectable, Insertable]
            public string Nombre { get; set; }

            [Insertable]
            public decimal Precio { get; set; }

            /// <summary>
            /// Carries no attribute, so it appears in none of the expected queries.
            /// </summary>
            public string Oculto { get; set; }
        }

        /// <summary>
        /// With no Selectable property, the SELECT falls back to "*".
        /// </summary>
        private class Tabla : IReflectiveEntity
        {
            public string TableName { get { return "Tabla"; } }

            public int Id { get; set; }
        }

        [Fact]
        public void QueryBuilderSelectsAllOrTheGivenFields()
        {
            Assert.Equal("SELECT * FROM Clientes", QueryBuilder.Select("Clientes"));
            Assert.Equal("SELECT Nombre, Cuit FROM Clientes", QueryBuilder.Select("Clientes", "Nombre, Cuit"));
        }

        [Fact]
        public void SelectListsSelectableColumnsOrAll()
        {
            Assert.Equal("SELECT Id, Nombre FROM Productos", ReflectiveQueryCreator.Select(new Producto()).QueryString);
            // The expected text keeps a trailing space after the table name when no column is
            // listed.
            Assert.Equal("SELECT * FROM Tabla ", ReflectiveQueryCreator.Select(new Tabla()).QueryString);
        }

        [Fact]
        public void SelectWhereJoinsClausesAndTrimsTheLastSeparator()
        {
            // A clause's separator joins it to the clause that follows, so the first clause's OR
            // goes between the two. The LIKE value is stored wrapped in percent signs: "caja"
            // becomes "%caja%".
            Query q = ReflectiveQueryCreator.Select(new Producto(),
                new SqlParam("Id", 3, SqlComparision.GreaterThanOrEqualTo, SqlClauseSeparator.OR),
                new SqlParam("Nombre", "caja", SqlComparision.Like));

            Assert.Equal("SELECT Id, Nombre FROM Productos WHERE (Id >= @Id) OR (Nombre LIKE @Nombre)", q.QueryString);
            Assert.Equal(3, q.Parameters.Get<int>("Id"));
            Assert.Equal("%caja%", q.Parameters.Get<string>("Nombre"));

            // The separator of the last clause is dropped, so a lone clause marked OR leaves just
            // "(Id = @Id)". Equality is the comparison when none is given.
            q = ReflectiveQueryCreator.Select(new Producto(), new SqlParam("Id", 1, Separator: SqlClauseSeparator.OR));
            Assert.Equal("SELECT Id, Nombre FROM Productos WHERE (Id = @Id)", q.QueryString);

            // The same column used twice gets a numbered second parameter, @Id and @Id2, which
            // keeps the values 3 and 7 apart.
            q = ReflectiveQueryCreator.Select(new Producto(),
                new SqlParam("Id", 3, SqlComparision.GreaterThanOrEqualTo),
                new SqlParam("Id", 7, SqlComparision.LesserThanOrEqualTo));
            Assert.Equal("SELECT Id, Nombre FROM Productos WHERE (Id >= @Id) AND (Id <= @Id2)", q.QueryString);
            Assert.Equal(3, q.Parameters.Get<int>("Id"));
            Assert.Equal(7, q.Parameters.Get<int>("Id2"));
        }

        [Fact]
        public void InsertWritesInsertableColumnsWithTheirValues()
        {
            // Id has no Insertable attribute, so it is left out even though it holds 0. Precio is
            // written even though it is not Selectable.
            Query q = ReflectiveQueryCreator.Insert(new Producto { Nombre = "Caja", Precio = 2.5m });

            Assert.Equal("INSERT INTO Productos (Nombre, Precio) VALUES (@Nombre, @Precio)", q.QueryString);
            Assert.Equal("Caja", q.Parameters.Get<string>("Nombre"));
            Assert.Equal(2.5m, q.Parameters.Get<decimal>("Precio"));
        }

        [Fact]
        public void UpdateSetsInsertableColumnsWithOrWithoutWhere()
        {
            Producto p = new Producto { Nombre = "Caja", Precio = 4m };

            // Without parameters there is no WHERE clause, so the statement would change every row
            // of the table.
            Assert.Equal("UPDATE Productos SET Nombre = @Nombre, Precio = @Precio", ReflectiveQueryCreator.Update(p).QueryString);

            Query q = ReflectiveQueryCreator.Update(p, new SqlParam("Id", 7, SqlComparision.NotEqual));
            Assert.Equal("UPDATE Productos SET Nombre = @Nombre, Precio = @Precio WHERE (Id <> @Id)", q.QueryString);
            Assert.Equal(7, q.Parameters.Get<int>("Id"));

            // The WHERE parameter Nombre would clash with the SET parameter @Nombre, so it becomes
            // @Nombre2, keeping "Caja" for the SET and "Bolsa" for the filter.
            q = ReflectiveQueryCreator.Update(p, new SqlParam("Nombre", "Bolsa"));
            Assert.Equal("UPDATE Productos SET Nombre = @Nombre, Precio = @Precio WHERE (Nombre = @Nombre2)", q.QueryString);
            Assert.Equal("Caja", q.Parameters.Get<string>("Nombre"));
            Assert.Equal("Bolsa", q.Parameters.Get<string>("Nombre2"));
        }
    }
}
