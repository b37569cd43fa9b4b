/*
 * Shows the player the current mission when the scene starts, tracks kill and crystal counters,
 * and moves the saved mission forward when a goal is met. Start copies the mission number and area
 * from areaPropiedades and loads the counters from PlayerPrefs. It then shows a localized briefing
 * on the sprite-font label for five seconds and places markers and fog-clearing messages at
 * configured points. conteoSumarMuertes and conteoSumarMineral save each new count and, when Start
 * set their display flag, show the text built by comprobaRequerimientos. Update catches a mission
 * 0 goal that is already met once the briefing ends.
 */
using System;

[System.Serializable]
public class misionMapa : UnityEngine.MonoBehaviour
{
	public misionMapa()
	{
		// Missions or areas with no matching branch in Start leave this single space as the
		// briefing that gets displayed.
		this.texto = " ";
	}
	/// <summary>
	/// Start indexes this array by mission: 0–2 for mission 0, 3 for mission 4, 4 for mission 9 and
	/// 5 for mission 13, so it needs one more entry than the highest index its missions use.
	/// </summary>
	public UnityEngine.Transform[] posiciones;

	/// <summary>
	/// Receives "cleanFog" with a world position; DontRequireReceiver means no error is raised if
	/// nothing handles it.
	/// </summary>
	public UnityEngine.GameObject mensaje;

	public UnityEngine.GameObject marcador;

	/// <summary>
	/// Must carry an exSpriteFont component, because Start fetches it and every text display goes
	/// through that component.
	/// </summary>
	public UnityEngine.GameObject textoOb;

	private string texto;

	private exSpriteFont ex2dProperty;

	/// <summary>
	/// Start copies this from areaPropiedades.mision. comprobaRequerimientos switches on this copy,
	/// so a later change to the global alone does not change which branch runs.
	/// </summary>
	private int misionActual;

	/// <summary>
	/// Becomes true only after the Start briefing ends. It is cleared by completado, by mission 5
	/// completion and by Update before it announces.
	/// </summary>
	private bool mostrarCompletado;

	/// <summary>
	/// Set only when mission 5 is already complete on entry. It keeps mostrarCompletado false
	/// afterwards.
	/// </summary>
	private bool mostrar_;

	/// <summary>
	/// Per slot and area: the key joins slot, area and a suffix. For example, slot 1 and area 2
	/// give "12muT"; a missing key reads as 0.
	/// </summary>
	private int muertes;

	private int minDestru;

	/// <summary>
	/// Gates the progress popup in conteoSumarMuertes. Start sets it for missions 5 and 8 while
	/// their goals are still unmet.
	/// </summary>
	private bool mostrarMuertes;

	private bool mostrarmineral;

	public virtual System.Collections.IEnumerator Start()
	{
		this.ex2dProperty = (exSpriteFont)this.textoOb.GetComponent(typeof(exSpriteFont));
		this.muertes = UnityEngine.PlayerPrefs.GetInt(areaPropiedades.slot + string.Empty + areaPropiedades.areActual + "muT", 0);
		this.minDestru = UnityEngine.PlayerPrefs.GetInt(areaPropiedades.slot + string.Empty + areaPropiedades.areActual + "minT", 0);
		this.misionActual = areaPropiedades.mision;
		// Every case except 8 acts only in one specific area; any other mission or area leaves the
		// default text and places nothing.
		switch (this.misionActual)
		{
		case 0:
			if (areaPropiedades.areActual == 1)
			{
				if (LanguageControl.language == UnityEngine.SystemLanguage.Spanish)
				{
					this.texto = "Misión: Recolecta los cristales señalados (" + this.minDestru + "/3)";
				}
				else
				{
					this.texto = "Mission: Collect the required crystals (" + this.minDestru + "/3)";
				}
				UnityEngine.Object.Instantiate(this.marcador, this.posiciones[0].position, UnityEngine.Quaternion.identity);
				UnityEngine.Object.Instantiate(this.marcador, this.posiciones[1].position, UnityEngine.Quaternion.identity);
				UnityEngine.Object.Instantiate(this.marcador, this.posiciones[2].position, UnityEngine.Quaternion.identity);
				this.mensaje.SendMessage("cleanFog", this.posiciones[0].position, UnityEngine.SendMessageOptions.DontRequireReceiver);
				this.mensaje.SendMessage("cleanFog", this.posiciones[1].position, UnityEngine.SendMessageOptions.DontRequireReceiver);
				this.mensaje.SendMessage("cleanFog", this.posiciones[2].position, UnityEngine.SendMessageOptions.DontRequireReceiver);
				// Progress popups for crystals are enabled only if the goal was still open at
				// scene start. A goal already met is announced by Update instead.
				if (this.minDestru < 3)
				{
					this.mostrarmineral = true;
				}
			}
			break;
		case 4:
			if (areaPropiedades.areActual == 1)
			{
				if (LanguageControl.language == UnityEngine.SystemLanguage.Spanish)
				{
					this.texto = "Mision: Localiza la mina";
				}
				else
				{
					this.texto = "Mission: Find the mine";
				}
				UnityEngine.Object.Instantiate(this.marcador, this.posiciones[3].position, UnityEngine.Quaternion.identity);
				this.mensaje.SendMessage("cleanFog", this.posiciones[3].position, UnityEngine.SendMessageOptions.DontRequireReceiver);
			}
			break;
		case 5:
			if (areaPropiedades.areActual == 2)
			{
				// Greater than 19 means at least 20 kills, the same threshold
				// comprobaRequerimientos uses.
				if (this.muertes > 19)
				{
					if (LanguageControl.language == UnityEngine.SystemLanguage.Spanish)
					{
						this.texto = "Misión cumplida, encuentra una salida";
					}
					else
					{
						this.texto = "Mission accomplished, find the exit";
					}
					this.mostrar_ = true;
					// Completion on entry moves the mission to 6, as the counting path in
					// comprobaRequerimientos does.
					this.misionActual = 6;
					areaPropiedades.mision = this.misionActual;
					areaPropiedades.grabarMision(this.misionActual);
				}
				else
				{
					if (LanguageControl.language == UnityEngine.SystemLanguage.Spanish)
					{
						this.texto = "Misión: Elimina 20 enemigos (" + this.muertes + "/20)";
					}
					else
					{
						this.texto = "Mission: Defeat 20 enemies (" + this.muertes + "/20)";
					}
					this.mostrarMuertes = true;
				}
			}
			break;
		case 6:
			if (areaPropiedades.areActual == 2)
			{
				if (LanguageControl.language == UnityEngine.SystemLanguage.Spanish)
				{
					this.texto = "Misión cumplida," + "\n" + "cruza la mina y regresa a la nave";
				}
				else
				{
					this.texto = "Mission accomplished, find the exit";
				}
			}
			break;
		case 7:
			if (areaPropiedades.areActual == 1)
			{
				if (LanguageControl.language == UnityEngine.SystemLanguage.Spanish)
				{
					// completado writes the same text and clears mostrarCompletado after 5 s.
					// Start writes texto to the label too, so both show the same message.
					this.StartCoroutine(this.completado("Misión cumplida, teleport a la nave"));
					this.texto = "Misión cumplida, teleport a la nave";
				}
				else
				{
					this.StartCoroutine(this.completado("Mission accomplished, teleport to the ship"));
					this.texto = "Mission accomplished, teleport to the ship";
				}
			}
			break;
		case 8:
			// Uses the global totals, not the per-area counters, and does not check the area. When
			// both goals are met, texto stays at its initial value.
			if (areaPropiedades.muertesTotal >= 100 && areaPropiedades.cristales >= 3000)
			{
				this.mostrarMuertes = false;
			}
			else
			{
				if (LanguageControl.language == UnityEngine.SystemLanguage.Spanish)
				{
					this.texto = "Misión: Obten 3,000 cristales y" + "\n" + "derrota a 100 enemigos." + "\n" + "(" + areaPropiedades.muertesTotal + "/100) enemigos" + "\n" + "(" + areaPropiedades.cristales + "/3000) cristales";
				}
				else
				{
					this.texto = "Mission: Collect 3,000 crystals and" + "\n" + "defeat 100 enemies." + "\n" + "(" + areaPropiedades.muertesTotal + "/100) enemies" + "\n" + "(" + areaPropiedades.cristales + "/3000) crystals";
				}
				// Only kills refresh this two-line progress. mostrarmineral stays false here, so
				// collecting crystals shows nothing until the next kill.
				this.mostrarMuertes = true;
			}
			break;
		case 9:
			if (areaPropiedades.areActual == 1)
			{
				if (LanguageControl.language == UnityEngine.SystemLanguage.Spanish)
				{
					this.texto = "Dirigite al punto señalado en el mapa" + "\n" + "para comenzar la batalla";
				}
				else
				{
					this.texto = "Go to the point marked in the map" + "\n" + "to start the battle";
				}
				UnityEngine.Object.Instantiate(this.marcador, this.posiciones[4].position, UnityEngine.Quaternion.identity);
				this.mensaje.SendMessage("cleanFog", this.posiciones[4].position, UnityEngine.SendMessageOptions.DontRequireReceiver);
			}
			break;
		case 13:
			if (areaPropiedades.areActual == 1)
			{
				UnityEngine.Object.Instantiate(this.marcador, this.posiciones[5].position, UnityEngine.Quaternion.identity);
				this.mensaje.SendMessage("cleanFog", this.posiciones[5].position, UnityEngine.SendMessageOptions.DontRequireReceiver);
				if (LanguageControl.language == UnityEngine.SystemLanguage.Spanish)
				{
					this.texto = "Elimina a Arucs en su escondite";
				}
				else
				{
					this.texto = "Kill Arucs in his lair";
				}
			}
			break;
		}
		this.ex2dProperty.text = this.texto;
		// The mesh is rebuilt after each text change so the label shows the new string.
		this.ex2dProperty.ForceUpdateMesh(this.ex2dProperty.meshFilter.mesh);
		yield return new UnityEngine.WaitForSeconds(5f);
		this.ex2dProperty.text = string.Empty;
		this.ex2dProperty.ForceUpdateMesh(this.ex2dProperty.meshFilter.mesh);
		// Enabling Update's check only after the briefing is cleared keeps its completion notice
		// from overlapping the briefing.
		if (!this.mostrar_)
		{
			this.mostrarCompletado = true;
		}
	}

	/// <summary>
	/// Shows any given text for 5 seconds, then blanks the label.
	/// </summary>
	public virtual System.Collections.IEnumerator escribirTexto(string textt)
	{
		this.ex2dProperty.text = textt;
		this.ex2dProperty.ForceUpdateMesh(this.ex2dProperty.meshFilter.mesh);
		yield return new UnityEngine.WaitForSeconds(5f);
		this.ex2dProperty.text = string.Empty;
		this.ex2dProperty.ForceUpdateMesh(this.ex2dProperty.meshFilter.mesh);
	}

	/// <summary>
	/// Increments both the area kill count and the global total, and saves them. The global key is
	/// "mortTal" after the slot, with no area. The popup lasts 3 seconds.
	/// </summary>
	public virtual System.Collections.IEnumerator conteoSumarMuertes(int id)
	{
		areaPropiedades.muertesTotal++;
		this.muertes = this.muertes + 1;
		UnityEngine.PlayerPrefs.SetInt(areaPropiedades.slot + string.Empty + areaPropiedades.areActual + "muT", this.muertes);
		UnityEngine.PlayerPrefs.SetInt(areaPropiedades.slot + "mortTal", areaPropiedades.muertesTotal);
		if (this.mostrarMuertes)
		{
			this.ex2dProperty.text = this.comprobaRequerimientos();
			this.ex2dProperty.ForceUpdateMesh(this.ex2dProperty.meshFilter.mesh);
			yield return new UnityEngine.WaitForSeconds(3f);
			this.ex2dProperty.text = string.Empty;
			this.ex2dProperty.ForceUpdateMesh(this.ex2dProperty.meshFilter.mesh);
		}
	}

	/// <summary>
	/// x is the slot index and y the HP stored there, both truncated to int. For example, (3.7,
	/// 0.2) sets enemiHP[3] to 0.
	/// </summary>
	public virtual void muerteEnemigo(UnityEngine.Vector2 vidas)
	{
		inteligeniaNPC.enemiHP[(int)vidas.x] = (int)vidas.y;
	}

	/// <summary>
	/// Advances and saves the global mission and sets controlMisiones.inicio. The local
	/// misionActual is left unchanged.
	/// </summary>
	public virtual void bossEliminado()
	{
		areaPropiedades.mision++;
		areaPropiedades.grabarMision(areaPropiedades.mision);
		controlMisiones.inicio = true;
	}

	/// <summary>
	/// Counts one crystal and saves the new total under the area key with the "minT" suffix. The
	/// popup appears only when Start enabled mostrarmineral.
	/// </summary>
	public virtual System.Collections.IEnumerator conteoSumarMineral()
	{
		this.minDestru = this.minDestru + 1;
		UnityEngine.PlayerPrefs.SetInt(areaPropiedades.slot + string.Empty + areaPropiedades.areActual + "minT", this.minDestru);
		if (this.mostrarmineral)
		{
			this.ex2dProperty.text = this.comprobaRequerimientos();
			this.ex2dProperty.ForceUpdateMesh(this.ex2dProperty.meshFilter.mesh);
			yield return new UnityEngine.WaitForSeconds(3f);
			this.ex2dProperty.text = string.Empty;
			this.ex2dProperty.ForceUpdateMesh(this.ex2dProperty.meshFilter.mesh);
		}
	}

	/// <summary>
	/// Shows a completion message for 5 seconds and then turns off Update's completion check.
	/// </summary>
	public virtual System.Collections.IEnumerator completado(string instruccion)
	{
		this.ex2dProperty.text = instruccion;
		this.ex2dProperty.ForceUpdateMesh(this.ex2dProperty.meshFilter.mesh);
		yield return new UnityEngine.WaitForSeconds(5f);
		this.ex2dProperty.text = string.Empty;
		this.ex2dProperty.ForceUpdateMesh(this.ex2dProperty.meshFilter.mesh);
		this.mostrarCompletado = false;
	}

	/// <summary>
	/// Builds the progress or completion string for misionActual; missions other than 0, 5 and 8
	/// return an empty string. Completion branches also start completado or advance and save the
	/// mission.
	/// </summary>
	public virtual string comprobaRequerimientos()
	{
		string resultado = string.Empty;
		switch (misionActual)
		{
		case 0:
			// Collecting the third crystal makes minDestru 3, which takes the completion branch.
			// This case does not change the mission number.
			if (minDestru < 3)
			{
				if (LanguageControl.language == UnityEngine.SystemLanguage.Spanish)
				{
					resultado = "Cristales recolectados (" + minDestru + "/3)";
				}
				else
				{
					resultado = "Collected crystals (" + minDestru + "/3)";
				}
			}
			else
			{
				if (LanguageControl.language == UnityEngine.SystemLanguage.Spanish)
				{
					StartCoroutine(completado("Misión cumplida, teleport a la nave"));
					resultado = "Misión cumplida, teleport a la nave";
				}
				else
				{
					StartCoroutine(completado("Mission accomplished, teleport to the ship"));
					resultado = "Mission accomplished, teleport to the ship";
				}
			}
			break;
		case 5:
			// The 20th kill makes muertes 20, so misionActual becomes 6 and is saved. Because
			// mostrarMuertes is now false, later kills show nothing.
			if (areaPropiedades.areActual == 2 && muertes > 19)
			{
				mostrarCompletado = false;
				mostrarMuertes = false;
				if (LanguageControl.language == UnityEngine.SystemLanguage.Spanish)
				{
					resultado = "Misión cumplida, encuentra una salida";
				}
				else
				{
					resultado = "Mission accomplished, find the exit";
				}
				misionActual++;
				areaPropiedades.mision = misionActual;
				areaPropiedades.grabarMision(areaPropiedades.mision);
			}
			else
			{
				if (LanguageControl.language == UnityEngine.SystemLanguage.Spanish)
				{
					resultado = "Enemigos derrotados (" + muertes + "/20)";
				}
				else
				{
					resultado = "Enemies defeated (" + muertes + "/20)";
				}
			}
			break;
		case 8:
			// Only the global mission is incremented; misionActual stays 8. Clearing
			// mostrarMuertes stops further kills from reaching this branch.
			if (areaPropiedades.muertesTotal >= 100 && areaPropiedades.cristales >= 3000)
			{
				if (LanguageControl.language == UnityEngine.SystemLanguage.Spanish)
				{
					StartCoroutine(completado("Misión cumplida, teleport a la nave"));
					resultado = "Misión cumplida, teleport a la nave";
				}
				else
				{
					StartCoroutine(completado("Mission accomplished, teleport to the ship"));
					resultado = "Mission accomplished, teleport to the ship";
				}
				areaPropiedades.mision++;
				areaPropiedades.grabarMision(areaPropiedades.mision);
				mostrarMuertes = false;
			}
			else
			{
				if (LanguageControl.language == UnityEngine.SystemLanguage.Spanish)
				{
					resultado = "(" + areaPropiedades.muertesTotal + "/100) enemigos" + "\n" + "(" + areaPropiedades.cristales + "/3000) cristales";
				}
				else
				{
					resultado = "(" + areaPropiedades.muertesTotal + "/100) enemies" + "\n" + "(" + areaPropiedades.cristales + "/3000) crystals";
				}
			}
			break;
		}
		return resultado;
	}

	public virtual void Update()
	{
		if (this.mostrarCompletado)
		{
			switch (this.misionActual)
			{
			case 0:
				// Checks for more than 2 crystals, meaning 3. This covers a mission 0 goal already
				// met at scene start, when mostrarmineral stayed false.
				if (areaPropiedades.areActual == 1 && this.minDestru > 2)
				{
					// Cleared before the coroutine starts so the announcement is triggered only
					// once.
					this.mostrarCompletado = false;
					if (LanguageControl.language == UnityEngine.SystemLanguage.Spanish)
					{
						this.StartCoroutine(this.completado("Misión cumplida, teleport a la nave"));
					}
					else
					{
						this.StartCoroutine(this.completado("Mission accomplished, teleport to the ship"));
					}
				}
				break;
			}
		}
	}
}
