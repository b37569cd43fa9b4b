/*
 * Packs saved per-episode data into delimited strings, with one method per kind of data, each
 * looping over areaPropiedades.episodios episodes. Flat lists join values with commas and separate
 * episodes with "&", or with "$" for fog and positions. Records of several fields put commas
 * between fields, "&" between records and "$" between episodes. With no episodes, each method
 * returns an empty string.
 */
using UnityEngine;
public static class ParseDatos
{
	public static string vidaParse ()
	{
		string cadena;
		int i;
		int w;
		int w2;
		
		cadena = string.Empty;
		i = 0;
		// Keys are "hpP0" to "hpP4", read for episode i; two episodes give "a,b,c,d,e&f,g,h,i,j".
		while (i < areaPropiedades.episodios) {
			if (i == 0) {
				w = 0;
				while (w < 5) {
					if (w == 0)
						cadena = string.Empty + areaPropiedades.cargarData ("hpP" + w, 0, i);
					else
						cadena = cadena + "," + areaPropiedades.cargarData ("hpP" + w, 0, i);
					w++;
				}
			} else {
				w2 = 0;
				while (w2 < 5) {
					if (w2 == 0)
						cadena = cadena + "&" + areaPropiedades.cargarData ("hpP" + w2, 0, i);
					else
						cadena = cadena + "," + areaPropiedades.cargarData ("hpP" + w2, 0, i);
					w2++;
				}
			}
			i++;
		}
		return cadena;
	}
	
	public static string mejoraParse ()
	{
		string cadena;
		int i;
		int w;
		int w2;
		
		cadena = string.Empty;
		i = 0;
		while (i < areaPropiedades.episodios) {
			if (i == 0) {
				w = 0;
				while (w < 5) {
					if (w == 0)
						cadena = string.Empty + areaPropiedades.cargarData (w + "mJr", 0, i);
					else
						cadena = cadena + "," + areaPropiedades.cargarData (w + "mJr", 0, i);
					w++;
				}
			} else {
				w2 = 0;
				while (w2 < 5) {
					if (w2 == 0)
						cadena = cadena + "&" + areaPropiedades.cargarData (w2 + "mJr", 0, i);
					else
						cadena = cadena + "," + areaPropiedades.cargarData (w2 + "mJr", 0, i);
					w2++;
				}
			}
			i++;
		}
		return cadena;
	}
	public static string misionParse ()
	{
		string cadena;
		int i;
		
		cadena = string.Empty;
		i = 0;
		while (i < areaPropiedades.episodios) {
			// One group of five mission values per episode, with "&" between episodes.
			if (i == 0) {
				// Each episode's group has a fixed order: Cmis, gr0, ar0, et0, ro0.
				cadena = string.Empty + areaPropiedades.cargarData ("Cmis", 0, i) + "," + areaPropiedades.cargarData ("gr0", 0, i) + "," + areaPropiedades.cargarData ("ar0", 0, i) + "," + areaPropiedades.cargarData ("et0", 0, i) + "," + areaPropiedades.cargarData ("ro0", 0, i);
			} else {
				cadena = cadena + "&" + areaPropiedades.cargarData ("Cmis", 0, i) + "," + areaPropiedades.cargarData ("gr0", 0, i) + "," + areaPropiedades.cargarData ("ar0", 0, i) + "," + areaPropiedades.cargarData ("et0", 0, i) + "," + areaPropiedades.cargarData ("ro0", 0, i);
			}
			i++;
		}
		return cadena;
	}
	public static string mercenariosParse ()
	{
		string cadena;
		int i;
		int w;
		int w2;
		
		cadena = string.Empty;
		i = 0;
		while (i < areaPropiedades.episodios) {
			if (i == 0) {
				w = 0;
				while (w < 5) {
					if (w == 0)
						cadena = string.Empty + areaPropiedades.cargarData (w + "MercY", 0, i) + "," + areaPropiedades.cargarData (w + "MercD", 0, i) + "," + areaPropiedades.cargarData (w + "MercH", 0, i);
					else
						cadena = cadena + "&" + areaPropiedades.cargarData (w + "MercY", 0, i) + "," + areaPropiedades.cargarData (w + "MercD", 0, i) + "," + areaPropiedades.cargarData (w + "MercH", 0, i);
					w++;
				}
			} else {
				w2 = 0;
				while (w2 < 5) {
					if (w2 == 0)
						cadena = cadena + "$" + areaPropiedades.cargarData (w2 + "MercY", 0, i) + "," + areaPropiedades.cargarData (w2 + "MercD", 0, i) + "," + areaPropiedades.cargarData (w2 + "MercH", 0, i);
					else
						cadena = cadena + "&" + areaPropiedades.cargarData (w2 + "MercY", 0, i) + "," + areaPropiedades.cargarData (w2 + "MercD", 0, i) + "," + areaPropiedades.cargarData (w2 + "MercH", 0, i);
					w2++;
				}
			}
			i++;
		}
		return cadena;
	}
	public static string muertesParse ()
	{
		string cadena;
		int i;
		int w;
		int w2;
		
		cadena = string.Empty;
		i = 0;
		while (i < areaPropiedades.episodios) {
			if (i == 0) {
				w = 0;
				while (w < 5) {
					if (w == 0)
						cadena = string.Empty + areaPropiedades.cargarData ("muertePlH" + w, 0, i) + "," + areaPropiedades.cargarData ("muertePlD" + w, 0, i) + "," + areaPropiedades.cargarData ("muertePlMin" + w, 0, i);
					else
						cadena = cadena + "&" + areaPropiedades.cargarData ("muertePlH" + w, 0, i) + "," + areaPropiedades.cargarData ("muertePlD" + w, 0, i) + "," + areaPropiedades.cargarData ("muertePlMin" + w, 0, i);
					w++;
				}
			} else {
				w2 = 0;
				while (w2 < 5) {
					if (w2 == 0)
						cadena = cadena + "$" + areaPropiedades.cargarData ("muertePlH" + w2, 0, i) + "," + areaPropiedades.cargarData ("muertePlD" + w2, 0, i) + "," + areaPropiedades.cargarData ("muertePlMin" + w2, 0, i);
					else
						cadena = cadena + "&" + areaPropiedades.cargarData ("muertePlH" + w2, 0, i) + "," + areaPropiedades.cargarData ("muertePlD" + w2, 0, i) + "," + areaPropiedades.cargarData ("muertePlMin" + w2, 0, i);
					w2++;
				}
			}
			i++;
		}
		return cadena;
	}
	public static string posicionParse ()
	{
		string cadena;
		int i;
		
		cadena = string.Empty;
		i = 0;
		while (i < areaPropiedades.episodios) {
			if (i == 0)
				cadena = string.Empty + PlayerPrefs.GetString (i + "posP1", "-147.3212,-0.05245178,186.0896");
			else
				cadena = cadena + "$" + PlayerPrefs.GetString (i + "posP1", "-147.3212,-0.05245178,186.0896");
			i++;
		}
		return cadena;
	}
	public static string fogParse ()
	{
		string cadena;
		int i;
		int w;
		int w2;
		
		cadena = string.Empty;
		i = 0;
		while (i < areaPropiedades.episodios) {
			if (i == 0) {
				w = 0;
				while (w < 8) {
					if (w == 0)
						cadena = PlayerPrefs.GetString (i + "fg" + w, "null");
					else
						cadena = cadena + "," + PlayerPrefs.GetString (i + "fg" + w, "null");
					w++;
				}
			} else {
				w2 = 0;
				while (w2 < 8) {
					if (w2 == 0)
						cadena = cadena + "$" + PlayerPrefs.GetString (i + "fg" + w2, "null");
					else
						cadena = cadena + "," + PlayerPrefs.GetString (i + "fg" + w2, "null");
					w2++;
				}
			}
			i++;
		}
		return cadena;
	}
}
