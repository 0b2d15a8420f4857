/*
 * Runs two procedure wrappers against a local PostgreSQL server on the PGPORT port. The tests
 * check the returned rows, an out value and the error raised for an unknown state.
 */
namespace Dalrazo.Bd.Pruebas
{
	using System;
	using System.Linq;
	using Dalrazo.Bd.Llamadas;
	using Npgsql;
	using Xunit;

	public class Ggestado_tch_pkgPruebas
	{
		/// <summary>
		/// xUnit creates a new instance for each test, so each test opens its own connection and
		/// transaction.
		/// </summary>
		readonly NpgsqlTransaction transaccion = NpgsqlDataSource.Create("Host=localhost;Port=" + Environment.GetEnvironmentVariable("PGPORT")).OpenConnection().BeginTransaction();

		[Fact]
		public void DAME_TIPOS_ESTADO()
		{
			var tipos = Ggestado_tch_pkg.DAME_TIPOS_ESTADO(transaccion, "G1", "E1", "");
			// A null OBS_SN interpolates as empty, which gives the second row its trailing space.
			Assert.Equal(["A Alta S", "P Pendiente "], tipos.Select(t => $"{t.COD} {t.DESCRIP} {t.OBS_SN}"));
			Assert.Null(tipos.Last().OBS_SN);
		}

		[Fact]
		public void DATOS_CALCULADOS()
		{
			Ggestado_tch_pkg.DATOS_CALCULADOS(transaccion, "P", out var color);
			Assert.Equal("AMBAR", color);
			var error = Assert.Throws<DalrazoException>(() => Ggestado_tch_pkg.DATOS_CALCULADOS(transaccion, "X", out _));
			Assert.Equal(("No existe el estado X", "GGESTADO_TCH_PKG.DATOS_CALCULADOS"), (error.Message, error.Llamada));
		}
	}
}
