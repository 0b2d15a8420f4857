/*
 * Turns a delegate type into a stored-procedure call. Crear compiles a lambda with the delegate's
 * signature that boxes its arguments into one array and passes it to Ejecutar with the captured
 * connection. Ejecutar writes out and ref values back into that array. Result rows come back as
 * interface proxies that read DataRow columns.
 */
namespace Dalrazo.Bd.Llamadas
{
	using System;
	using System.Data;
	using System.Linq;
	using System.Reflection;
	using static System.Data.ParameterDirection;
	using static System.Linq.Expressions.Expression;

	public class NombreAttribute(string nombre) : Attribute
	{
		public string Nombre => nombre;
	}

	public class VARCHAR2Attribute(int tamano) : Attribute
	{
		public int Tamano => tamano;
	}

	public class DalrazoException(string mensaje, string llamada, Exception? interna = null) : Exception(mensaje, interna)
	{
		public string Llamada => llamada;
	}

	public static class Funcion
	{
		public class Config
		{
		}

		public static T Crear<T>(IDbConnection conexion, Config? config) where T : Delegate
		{
			// Invoke carries the delegate's parameters and return type, and its declaring type is
			// the delegate, whose Nombre attribute names the procedure.
			var metodo = typeof(T).GetMethod("Invoke")!;
			var parametros = metodo.GetParameters().Select(p => Parameter(p.ParameterType, p.Name)).ToArray();
			var argumentos = Variable(typeof(object[]));
			var resultado = Variable(typeof(object));
			// After the call, each ref or out parameter is reassigned from its slot in the shared
			// array. A void delegate ends with Empty; otherwise the boxed result is cast to the
			// return type.
			return Lambda<T>(Block([argumentos, resultado],
			[
				Assign(argumentos, NewArrayInit(typeof(object), parametros.Select(p => Convert(p, typeof(object))))),
				Assign(resultado, Call(typeof(Funcion), nameof(Ejecutar), null, Constant(conexion, typeof(IDbConnection)), Constant(metodo), argumentos)),
				.. parametros.Where(p => p.IsByRef).Select(p => Assign(p, Convert(ArrayIndex(argumentos, Constant(Array.IndexOf(parametros, p))), p.Type))),
				metodo.ReturnType == typeof(void) ? Empty() : Convert(resultado, metodo.ReturnType)
			]), parametros).Compile();
		}

		/// <summary>
		/// Turns database nulls into C# null, both for output parameters and for row columns.
		/// </summary>
		static object? Valor(object? valor) => valor is DBNull ? null : valor;

		static object? Ejecutar(IDbConnection conexion, MethodInfo metodo, object?[] argumentos)
		{
			using var comando = conexion.CreateCommand();
			comando.CommandType = CommandType.StoredProcedure;
			comando.CommandText = metodo.DeclaringType!.GetCustomAttribute<NombreAttribute>()!.Nombre;
			// Slot 0 must hold the transaction or null. It is not sent to the procedure, so the
			// loops start at 1.
			comando.Transaction = (IDbTransaction?)argumentos[0];
			var parametros = metodo.GetParameters();
			for (var i = 1; i < parametros.Length; i++)
			{
				var parametro = comando.CreateParameter();
				parametro.ParameterName = parametros[i].Name;
				parametro.Direction = parametros[i].IsOut ? Output : parametros[i].ParameterType.IsByRef ? InputOutput : Input;
				parametro.Size = parametros[i].GetCustomAttribute<VARCHAR2Attribute>()?.Tamano ?? 0;
				parametro.Value = argumentos[i] ?? DBNull.Value;
				comando.Parameters.Add(parametro);
			}
			if (metodo.ReturnType == typeof(void))
			{
				comando.ExecuteNonQuery();
				for (var i = 1; i < parametros.Length; i++)
				{
					// Database parameter i-1 matches delegate parameter i because the transaction
					// used slot 0. Every slot is overwritten, including inputs.
					argumentos[i] = Valor(((IDataParameter)comando.Parameters[i - 1]!).Value);
				}
				return null;
			}
			var tabla = new DataTable();
			tabla.Load(comando.ExecuteReader());
			// The return type's first generic argument is the row interface, and an array of it is
			// built.
			var tipo = metodo.ReturnType.GetGenericArguments()[0];
			var filas = Array.CreateInstance(tipo, tabla.Rows.Count);
			for (var i = 0; i < filas.Length; i++)
			{
				var fila = DispatchProxy.Create(tipo, typeof(Fila));
				((Fila)fila).Datos = tabla.Rows[i];
				filas.SetValue(fila, i);
			}
			return filas;
		}

		class Fila : DispatchProxy
		{
			public DataRow Datos = null!;

			/// <summary>
			/// A getter is named get_X, so dropping four characters gives the column: get_COD reads
			/// COD.
			/// </summary>
			protected override object? Invoke(MethodInfo? metodo, object?[]? argumentos) => Valor(Datos[metodo!.Name[4..]]);
		}
	}
}
