/*
 * Wraps two named database routines, GGESTADO_TCH_PKG.DAME_TIPOS_ESTADO and
 * GGESTADO_TCH_PKG.DATOS_CALCULADOS. Each call takes the connection from the given transaction,
 * builds a typed delegate with Funcion.Crear, and invokes it with that same transaction. A failure
 * in either building or invoking is rethrown as a DalrazoException that carries the routine name.
 * The short DATOS_CALCULADOS overload also turns the routine's own error output into an exception.
 */
namespace Dalrazo.Bd
{
	using System;
	using System.Collections.Generic;
	using Dalrazo.Bd.Llamadas;
	
	public static partial class Ggestado_tch_pkg
	{
		public static IEnumerable<IDAME_TIPOS_ESTADO> DAME_TIPOS_ESTADO(
			System.Data.IDbTransaction	p_transaccion,	/*Object*/
			string	p_empgrupo_cod,	/*Varchar2*/
			string	p_emp_cod,	/*Varchar2*/
			string	p_opcion,	/*Varchar2*/
			Funcion.Config	? _p_config = null
		)
		{
			var conexion = p_transaccion.Connection;
			__DAME_TIPOS_ESTADO_VVV llamada;
			try
			{
				// Building the delegate is wrapped on its own, so a failure to build it is
				// reported under the same routine name as a failure while running it.
				llamada = Funcion.Crear<__DAME_TIPOS_ESTADO_VVV>(conexion, _p_config);
			}
			catch(Exception ex)
			{
				throw new DalrazoException(ex.Message, "GGESTADO_TCH_PKG.DAME_TIPOS_ESTADO", ex);
			}

			try
			{
				// The sequence from the delegate is handed to the caller as it is, and this method
				// does not read it.
				return llamada(
					p_transaccion,
					p_empgrupo_cod,
					p_emp_cod,
					p_opcion
				);
			}
			catch(Exception ex)
			{
				throw new DalrazoException(ex.Message, "GGESTADO_TCH_PKG.DAME_TIPOS_ESTADO", ex);
			}
		}

		public static void DATOS_CALCULADOS(
			System.Data.IDbTransaction	p_transaccion,	/*Object*/
			string	p_id,	/*Varchar2(in)*/
			out string	p_color,	/*Varchar2(out)*/
			out string	p_mensaje_error,	/*Varchar2(out)*/
			Funcion.Config	? _p_config = null
		)
		{
			var conexion = p_transaccion.Connection;
			__DATOS_CALCULADOS_VoVoV llamada;
			try
			{
				llamada = Funcion.Crear<__DATOS_CALCULADOS_VoVoV>(conexion, _p_config);
			}
			catch(Exception ex)
			{
				throw new DalrazoException(ex.Message, "GGESTADO_TCH_PKG.DATOS_CALCULADOS", ex);
			}

			try
			{
				// If the delegate throws, the method throws too, so the caller never sees
				// unassigned out values.
				llamada(
					p_transaccion,
					p_id,
					out p_color,
					out p_mensaje_error
				);
			}
			catch(Exception ex)
			{
				throw new DalrazoException(ex.Message, "GGESTADO_TCH_PKG.DATOS_CALCULADOS", ex);
			}
		}

		/// <summary>
		/// Uses the default configuration by passing null, and reports the routine's error text as
		/// an exception instead of an out value.
		/// </summary>
		public static void DATOS_CALCULADOS(
			System.Data.IDbTransaction	p_transaccion,
		    [VARCHAR2Attribute(4000)] string p_id,
		    [VARCHAR2Attribute(4000)] out string p_color
		)
		{
		    string p_color1;
			string p_mensaje_error1;
			DATOS_CALCULADOS(
				p_transaccion,
				p_id,
				out p_color1,
				out p_mensaje_error1,
			    null
			);
		    // Example: an error text of "X" throws with that message. A null or "" error text
		    // returns the color.
		    if (!string.IsNullOrEmpty(p_mensaje_error1))
		    {
		        throw new DalrazoException(p_mensaje_error1, "GGESTADO_TCH_PKG.DATOS_CALCULADOS");
		    }
		    p_color = p_color1;
		}
	}
}
