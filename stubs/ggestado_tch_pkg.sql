-- Stands in on PostgreSQL for the Oracle package GGESTADO_TCH_PKG.
CREATE SCHEMA ggestado_tch_pkg;
CREATE TABLE estado(empgrupo_cod text, emp_cod text, cod text, descrip text, obs_sn text, color text);
INSERT INTO estado VALUES ('G1','E1','A','Alta','S','VERDE'), ('G1','E1','P','Pendiente',NULL,'AMBAR'), ('G1','E2','B','Baja','N','GRIS'), ('G2','E1','R','Rechazo','N','ROJO');
CREATE FUNCTION ggestado_tch_pkg.dame_tipos_estado(p_empgrupo_cod text, p_emp_cod text, p_opcion text) RETURNS TABLE(cod text, descrip text, obs_sn text)
AS $$SELECT cod, descrip, obs_sn FROM estado WHERE empgrupo_cod = p_empgrupo_cod AND emp_cod = p_emp_cod ORDER BY cod$$ LANGUAGE sql;
CREATE FUNCTION ggestado_tch_pkg.datos_calculados(p_id text, OUT p_color text, OUT p_mensaje_error text)
AS $$SELECT max(color), CASE WHEN count(*) = 0 THEN 'No existe el estado ' || p_id END FROM estado WHERE cod = p_id$$ LANGUAGE sql;
