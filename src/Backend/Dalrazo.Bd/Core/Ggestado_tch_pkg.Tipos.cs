/*
 * Declares the delegate signatures that Funcion.Crear builds callers from, and the row type that
 * DAME_TIPOS_ESTADO returns. NombreAttribute gives the routine name to call, and VARCHAR2Attribute
 * gives each string parameter's size.
 */
namespace Dalrazo.Bd
{
	using System;
	using System.Collections.Generic;
	using Dalrazo.Bd.Llamadas;
	
	public static partial class Ggestado_tch_pkg
	{
		[NombreAttribute("GGESTADO_TCH_PKG.DAME_TIPOS_ESTADO")]
		public delegate IEnumerable<IDAME_TIPOS_ESTADO> __DAME_TIPOS_ESTADO_VVV(
			System.Data.IDbTransaction	p_transaccion,	/*Object*/
			[VARCHAR2Attribute(4)]string	p_empgrupo_cod,	/*Varchar2*/
			[VARCHAR2Attribute(4)]string	p_emp_cod,	/*Varchar2*/
			[VARCHAR2Attribute(4000)]string	p_opcion	/*Varchar2*/
		);

		[NombreAttribute("GGESTADO_TCH_PKG.DATOS_CALCULADOS")]
		public delegate void __DATOS_CALCULADOS_VoVoV(
			System.Data.IDbTransaction	p_transaccion,	/*Object*/
			[VARCHAR2Attribute(4000)]string	p_id,	/*Varchar2(in)*/
			[VARCHAR2Attribute(4000)]out string	p_color,	/*Varchar2(out)*/
			[VARCHAR2Attribute(4000)]out string	p_mensaje_error	/*Varchar2(out)*/
		);

		/// <summary>
		/// Each returned row has COD and DESCRIP, which are declared non-nullable, and OBS_SN,
		/// which may be null.
		/// </summary>
		public interface IDAME_TIPOS_ESTADO
		{
			string COD { get; }
			string DESCRIP { get; }
			string	? OBS_SN { get; }
		} // fin interfaz IDAME_TIPOS_ESTADO
	}
}
