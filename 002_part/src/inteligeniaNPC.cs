/*
 * Runs one game area in Unity. Start reads the saved state from areaPropiedades, spawns enemies at
 * the child markers of posicionMonstruos, and after two seconds spawns one or two party
 * characters. Each frame afterwards, every hunter is pointed at its nearest living prey, and the
 * code handles character switching, death and exit. enemigos, propiedadesEne, enemiHP and
 * areaPropiedades.tipoUniRand are parallel arrays indexed by enemy slot. Slots below
 * posicionesReales come from the area's markers, and later ones are appended by pushMonster2. The
 * esperar and saliendo flags keep the per-frame logic idle until Start has finished spawning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class inteligeniaNPC : MonoBehaviour
{
	/// <summary>
	/// Static and shared by every instance. Slot 0 and slot 1 hold the two party characters, and
	/// Start replaces the array before filling it.
	/// </summary>
	[NonSerialized]
	public static GameObject[] jugadores = new GameObject[2];

	/// <summary>
	/// Filled by posicionesHuida with the direct children of posHuida.
	/// </summary>
	[NonSerialized]
	public static Transform[] posHuidas;

	public bool tutorial;

	public GameObject boss;

	/// <summary>
	/// The boss is pushed in Start when this is at most areaPropiedades.mision, but it is flagged
	/// as a boss only when the two values are equal.
	/// </summary>
	public int bossactivacion;

	public GameObject[] players;

	public Transform posicionPlayer;

	public GameObject fog;

	public GameObject teleport;

	public GameObject[] enemigo;

	public Transform[] posiciones;

	public bool controlesWeb_;

	/// <summary>
	/// Static copy of controlesWeb_, assigned in Start.
	/// </summary>
	[NonSerialized]
	public static bool controlesWeb;

	public int areaId;

	public GameObject portales;

	public bool naveHelp = true;

	[NonSerialized]
	public static int[] enemiHP;

	public Transform[] posicionPlayers;

	public GameObject mision;

	/// <summary>
	/// Set to 2 only when a distinct, non-empty second character slot exists, or in the tutorial;
	/// otherwise it is 1.
	/// </summary>
	[NonSerialized]
	public static int playerTotal;

	private MetodosCharacter metodo = new MetodosCharacter();

	/// <summary>
	/// A slot stays null when its saved health is not positive, so every loop over this array
	/// checks for null first.
	/// </summary>
	private GameObject[] enemigos;

	private characters[] propiedadesEne;

	private characters[] propiedadesPla;

	/// <summary>
	/// True until Start finishes, which keeps Update's targeting, switching and death checks off
	/// while spawning is still pending.
	/// </summary>
	private bool esperar = true;

	private bool enemisRecien;

	/// <summary>
	/// Once true, Update stops starting playerswitch. Nothing in this class sets it back to false.
	/// </summary>
	private bool cambiadoPormuerte;

	private int selc;

	/// <summary>
	/// Starts true so that Escape and death handling cannot act before Start ends. salir(false)
	/// clears it again.
	/// </summary>
	private bool saliendo = true;

	/// <summary>
	/// Starting at 1000 makes the first colocarMagia call broadcast, unless the magic value
	/// truncates to exactly 1000.
	/// </summary>
	private int magia_ = 1000;

	/// <summary>
	/// Guards the tutorial exit so that saveAndExitTutorial starts only once.
	/// </summary>
	private bool cargando;

	/// <summary>
	/// Number of marker slots the area owns. Slots from this index onward were added by
	/// pushMonster2.
	/// </summary>
	private int posicionesReales;

	private int sumons;

	/// <summary>
	/// Refreshed at the end of each Update and saved by grabarJuego.
	/// </summary>
	private Vector3 ultimaPosicionPlayer;

	public GameObject posicionMonstruos;

	public GameObject posHuida;

	private GameObject controles;

	private int idDeBoss;

	/// <summary>
	/// Awake runs before Start, so the fog object and areaPropiedades.areActual already carry this
	/// area's id when Start reads saved data.
	/// </summary>
	public void Awake()
	{
		if (fog != null)
		{
			fog.SendMessage("setID", areaId);
		}
		areaPropiedades.areActual = areaId;
	}

	public IEnumerator Start()
	{
		controles = GameObject.Find("Stickcontrol");
		posicionesHuida(posHuida);
		areaPropiedades.recogerInstantaneo = false;
		mision = GameObject.Find("Mision");
		posicionesReales = contarSubOjects(posicionMonstruos).Length;
		selc = 0;
		playerTotal = 1;
		// If the first slot's character is dead, it is replaced by the second, and the reverse.
		// Equal slots then mean a single character. For example, posicionActual {3,5} with
		// vidaPersonajes[3]=0 becomes {5,5}, and playerTotal stays 1.
		if (areaPropiedades.vidaPersonajes[areaPropiedades.posicionActual[0]] <= 0)
		{
			areaPropiedades.posicionActual[0] = areaPropiedades.posicionActual[1];
		}
		else if (areaPropiedades.vidaPersonajes[areaPropiedades.posicionActual[1]] <= 0)
		{
			areaPropiedades.posicionActual[1] = areaPropiedades.posicionActual[0];
		}
		// A second slot of 100 is treated as no second character.
		if (areaPropiedades.posicionActual[1] != areaPropiedades.posicionActual[0] && areaPropiedades.posicionActual[1] != 100)
		{
			playerTotal = 2;
		}
		// The tutorial ignores saved slots and always uses characters 1 and 0 as a pair.
		if (tutorial)
		{
			controles.SendMessage("dasactivar", 0, SendMessageOptions.DontRequireReceiver);
			controles.SendMessage("dasactivar", 1, SendMessageOptions.DontRequireReceiver);
			controles.BroadcastMessage("dasactivar", 1, SendMessageOptions.DontRequireReceiver);
			areaPropiedades.posicionActual[0] = 1;
			areaPropiedades.posicionActual[1] = 0;
			playerTotal = 2;
		}
		areaPropiedades.selector = 0;
		controlesWeb = controlesWeb_;
		if (!tutorial)
		{
			posicionPlayer.position = areaPropiedades.cargarPosPlayer(areaId);
		}
		// The allocation here is replaced on the next line by the direct children of
		// posicionMonstruos.
		posiciones = new Transform[contarSubOjects(posicionMonstruos).Length];
		posiciones = contarSubOjects(posicionMonstruos);
		enemiHP = new int[posiciones.Length];
		// Stores which prefab each slot used, so random enemy slots restore as the same type.
		areaPropiedades.tipoUniRand = new int[posiciones.Length];
		if (!tutorial)
		{
			areaPropiedades.cargarPosiciones(areaId, posiciones);
		}
		// "nulo" is the default returned when no enemy health was saved for this area. All enemies
		// are then spawned fresh at full health.
		string grabacion = areaPropiedades.cargarData(areaId + "vidaE", "nulo");
		if (tutorial)
		{
			grabacion = "nulo";
		}
		if (grabacion == "nulo")
		{
			enemisRecien = true;
		}
		else
		{
			areaPropiedades.cargarVidasEne(areaId);
		}
		volverIncvisibles();
		ColocarEnemigos();
		// Players spawn two seconds after the enemies.
		yield return new WaitForSeconds(2f);
		if (areaPropiedades.bloqueos[1] != 0 && areaPropiedades.posicionActual[1] != areaPropiedades.posicionActual[0] && areaPropiedades.posicionActual[1] != 100)
		{
			propiedadesPla = new characters[2];
			jugadores = new GameObject[2];
			if (areaPropiedades.vidaPersonajes[areaPropiedades.posicionActual[0]] > 0)
			{
				// StartCoroutine runs jugadorPropiedades up to its first yield, so the character
				// is already instantiated when the following lines read jugadores.
				StartCoroutine(jugadorPropiedades(0, lider: true, control.player));
			}
			if (areaPropiedades.vidaPersonajes[areaPropiedades.posicionActual[1]] > 0)
			{
				StartCoroutine(jugadorPropiedades(1, lider: true, control.NPC));
				if (jugadores[0] != null)
				{
					// In this branch the first character is set to follow the second.
					propiedadesPla[0].lider = jugadores[1].transform;
				}
			}
		}
		else
		{
			if (!tutorial)
			{
				propiedadesPla = new characters[1];
				jugadores = new GameObject[2];
				StartCoroutine(jugadorPropiedades(0, lider: true, control.player));
			}
			else
			{
				propiedadesPla = new characters[2];
				jugadores = new GameObject[2];
				StartCoroutine(jugadorPropiedades(0, lider: true, control.NPC));
				StartCoroutine(jugadorPropiedades(1, lider: false, control.NPC));
			}
			// With one character, the unused second anchor is told to disappear.
			posicionPlayers[1].SendMessage("desaparecer", SendMessageOptions.DontRequireReceiver);
		}
		// Clearing both flags hands control to Update's targeting, death and exit logic.
		saliendo = false;
		esperar = false;
		if (boss != null && bossactivacion <= areaPropiedades.mision)
		{
			pushMonster2(boss, standby: true);
		}
	}

	/// <summary>
	/// Counts the living appended enemies only. For example, posicionesReales 10 with
	/// enemiHP[10..13] = {5,0,3,0} gives 2.
	/// </summary>
	public int verificarSumonsVivos()
	{
		int vivos = 0;
		for (int i = posicionesReales; i < enemiHP.Length; i++)
		{
			if (enemiHP[i] > 0)
			{
				vivos++;
			}
		}
		return vivos;
	}

	public void pushMonster(GameObject newMonster)
	{
		pushMonster2(newMonster, standby: false);
	}

	/// <summary>
	/// Outside the tutorial, more than 7 living appended enemies blocks the whole group. With 7
	/// alive, a group of any size is still added. All four parallel arrays grow to the old length
	/// plus the number of direct children of newMonster, the existing entries are copied over, and
	/// each child spawns at the next free slot. For example, 12 slots plus 3 children gives 15
	/// slots, with the new enemies at 12, 13 and 14.
	/// </summary>
	public void pushMonster2(GameObject newMonster, bool standby)
	{
		bool agregar = true;
		if (!tutorial)
		{
			int sumonsVivos = verificarSumonsVivos();
			if (sumonsVivos > 7)
			{
				agregar = false;
			}
		}
		int anterior = enemigos.Length;
		int total = contarSubOjects(newMonster).Length + anterior;
		if (agregar)
		{
			Transform[] nuevos = contarSubOjects(newMonster);
			GameObject[] auxEnemigos = new GameObject[total];
			characters[] auxPropiedad = new characters[total];
			Array.Copy(enemigos, auxEnemigos, enemigos.Length);
			Array.Copy(propiedadesEne, auxPropiedad, enemigos.Length);
			enemigos = auxEnemigos;
			propiedadesEne = auxPropiedad;
			int[] tiposAnteriores = areaPropiedades.tipoUniRand;
			areaPropiedades.tipoUniRand = new int[total];
			Array.Copy(tiposAnteriores, areaPropiedades.tipoUniRand, tiposAnteriores.Length);
			// The previous health values are copied before enemiHP is replaced.
			int[] vidasAnteriores = enemiHP;
			enemiHP = new int[total];
			Array.Copy(vidasAnteriores, enemiHP, vidasAnteriores.Length);
			for (int i = 0; i < nuevos.Length; i++)
			{
				ColocarEnemigos2(anterior, copiarVida: false, nuevos[i], standby);
				anterior++;
			}
		}
	}

	public void activarBoton(int id)
	{
		controles.SendMessage("activar", id, SendMessageOptions.DontRequireReceiver);
		controles.BroadcastMessage("activar", id, SendMessageOptions.DontRequireReceiver);
	}

	public void cambiarControl(control control_)
	{
		// Switches slot 0 to the given control and puts it on standby as a non-leader, with
		// navigation enabled.
		jugadores[0].SendMessage("tipoIA", control_);
		propiedadesPla[0].modoLider = false;
		propiedadesPla[0].modoStandbye = true;
		propiedadesPla[0].nav.enabled = true;
	}

	public void seguir(int id)
	{
		jugadores[id].SendMessage("tipoIA", control.NPC);
		propiedadesPla[id].modoLider = true;
		propiedadesPla[id].modoStandbye = true;
		propiedadesPla[id].nav.enabled = true;
		propiedadesPla[id].estado = "standbye";
	}

	/// <summary>
	/// Sends the second character to the exact point, since the stopping distance is zero.
	/// </summary>
	public void moverPoint(Vector3 point)
	{
		propiedadesPla[1].nav.enabled = true;
		propiedadesPla[1].nav.destination = point;
		propiedadesPla[1].nav.stoppingDistance = 0f;
		propiedadesPla[1].estado = "moverToPoint";
	}

	public void posicionesHuida(GameObject objeto)
	{
		// GetComponentsInChildren returns the whole hierarchy, including the root. The filter
		// keeps only the root's direct children.
		Component[] subOjectos = objeto.GetComponentsInChildren(typeof(Transform));
		int totalHijos = subOjectos.Length;
		Transform nuevoSubObjeto = null;
		Transform objetoPadre = objeto.transform;
		Transform[] auxiliarGrupo = new Transform[totalHijos];
		int numeroAuxGrupo = 0;
		for (int i = 0; i < totalHijos; i++)
		{
			nuevoSubObjeto = subOjectos[i] as Transform;
			if (nuevoSubObjeto == objetoPadre || nuevoSubObjeto.parent != objetoPadre)
			{
				continue;
			}
			auxiliarGrupo[numeroAuxGrupo] = nuevoSubObjeto;
			numeroAuxGrupo++;
		}
		posHuidas = new Transform[numeroAuxGrupo];
		Array.Copy(auxiliarGrupo, posHuidas, numeroAuxGrupo);
	}

	public void teleportar(int destino, Vector3 posD, Vector3 posR)
	{
		if (fog != null)
		{
			fog.SendMessage("grabarColores");
		}
		// Saves the return position for this area and the arrival position for the destination
		// before the scene changes. For example, destino 3 loads the scene "mapa3".
		areaPropiedades.grabarPosPlayer(areaId, posR);
		areaPropiedades.grabarPosPlayer(destino, posD);
		areaPropiedades.grabarPosicionesEnemigas(areaId, posiciones, posicionesReales);
		areaPropiedades.grabarVidasEne(areaId, enemiHP, posicionesReales);
		areaPropiedades.saveFullData();
		Application.LoadLevel("mapa" + destino);
	}

	public void volverIncvisibles()
	{
		for (int i = 0; i < posiciones.Length; i++)
		{
			posiciones[i].renderer.enabled = false;
		}
	}

	public IEnumerator jugadorPropiedades(int i, bool lider, control control_)
	{
		if (tutorial)
		{
			// Outside the tutorial, both characters spawn at anchor 0. Only the tutorial uses each
			// character's own anchor.
			jugadores[i] = (GameObject)UnityEngine.Object.Instantiate(players[areaPropiedades.posicionActual[i]], posicionPlayers[i].position, posicionPlayers[i].rotation);
		}
		else
		{
			jugadores[i] = (GameObject)UnityEngine.Object.Instantiate(players[areaPropiedades.posicionActual[i]], posicionPlayers[0].position, posicionPlayers[0].rotation);
		}
		propiedadesPla[i] = (characters)jugadores[i].GetComponent(typeof(characters));
		if (i == 0)
		{
			jugadores[i].SendMessage("tipoIA", control_);
			jugadores[i].SendMessage("ColocarObjetivo", posicionPlayers[i]);
			propiedadesPla[i].modoStandbye = true;
			propiedadesPla[i].modoLider = lider;
		}
		else
		{
			jugadores[i].SendMessage("tipoIA", control_);
			jugadores[i].SendMessage("ColocarObjetivo", posicionPlayers[i]);
			if (jugadores[0] != null)
			{
				propiedadesPla[i].lider = jugadores[0].transform;
			}
			propiedadesPla[i].modoLider = lider;
			propiedadesPla[i].modoStandbye = true;
		}
		// The anchor is parented under the character and used as the camera target, so the camera
		// follows the character.
		posicionPlayers[i].parent = jugadores[i].transform;
		camaraSeguir.target[i] = posicionPlayers[i].transform;
		propiedadesPla[i].WorldPosicion = posicionPlayers[i];
		if (!tutorial)
		{
			// Stats come from areaPropiedades, keyed by the character index stored in
			// posicionActual, not by the slot number.
			propiedadesPla[i].vida = areaPropiedades.vidaPersonajes[areaPropiedades.posicionActual[i]];
			propiedadesPla[i].vidaMax = areaPropiedades.pedirVitalidades(areaPropiedades.posicionActual[i]);
		}
		else
		{
			propiedadesPla[i].vida = propiedadesPla[i].vidaMax;
			propiedadesPla[i].vidaMax = propiedadesPla[i].vida;
		}
		propiedadesPla[i].damage = areaPropiedades.pedirDMGFiscio(areaPropiedades.posicionActual[i]);
		propiedadesPla[i].damageMagic = areaPropiedades.pedirDMGMagico(areaPropiedades.posicionActual[i]);
		propiedadesPla[i].identificador = i;
		propiedadesPla[i].raza = areaPropiedades.posicionActual[i];
		GameObject teleport_ = (GameObject)UnityEngine.Object.Instantiate(teleport, jugadores[i].transform.position, posicionPlayers[i].rotation);
		// The teleport effect is destroyed after two seconds.
		UnityEngine.Object.Destroy(teleport_, 2f);
		yield return new WaitForSeconds(0.5f);
		// After half a second the anchor snaps onto its character, since local zero is the
		// parent's origin.
		posicionPlayers[i].localPosition = Vector3.zero;
	}

	/// <summary>
	/// Returns only the direct children. For a root with children A (which holds A1) and B, the
	/// result is {A, B}.
	/// </summary>
	public Transform[] contarSubOjects(GameObject objeto)
	{
		Component[] subOjectos = objeto.GetComponentsInChildren(typeof(Transform));
		int totalHijos = subOjectos.Length;
		Transform nuevoSubObjeto = null;
		Transform objetoPadre = objeto.transform;
		Transform[] auxiliarGrupo = new Transform[totalHijos];
		int numeroAuxGrupo = 0;
		for (int i = 0; i < totalHijos; i++)
		{
			nuevoSubObjeto = subOjectos[i] as Transform;
			if (nuevoSubObjeto == objetoPadre || nuevoSubObjeto.parent != objetoPadre)
			{
				continue;
			}
			auxiliarGrupo[numeroAuxGrupo] = nuevoSubObjeto;
			numeroAuxGrupo++;
		}
		Transform[] hijos = new Transform[numeroAuxGrupo];
		Array.Copy(auxiliarGrupo, hijos, numeroAuxGrupo);
		return hijos;
	}

	public void ColocarEnemigos2(int i, bool copiarVida, Transform pos, bool standby)
	{
		// The marker's tag chooses the prefab. The fixed tags map to indexes 0 to 5, and the
		// chosen index is stored in tipoUniRand.
		if (pos.tag == "EnemyUbilisk")
		{
			areaPropiedades.tipoUniRand[i] = 0;
			enemigos[i] = (GameObject)UnityEngine.Object.Instantiate(enemigo[0], pos.position, pos.rotation);
		}
		if (pos.tag == "EnemyDarkantis")
		{
			areaPropiedades.tipoUniRand[i] = 1;
			enemigos[i] = (GameObject)UnityEngine.Object.Instantiate(enemigo[1], pos.position, pos.rotation);
		}
		if (pos.tag == "EnemyRandomWeek")
		{
			if (!copiarVida)
			{
				// Random.Range with integers excludes the upper bound, so this picks prefab 0 or
				// 1. When restoring, the stored index is reused instead.
				areaPropiedades.tipoUniRand[i] = UnityEngine.Random.Range(0, 2);
			}
			enemigos[i] = (GameObject)UnityEngine.Object.Instantiate(enemigo[areaPropiedades.tipoUniRand[i]], pos.position, pos.rotation);
		}
		if (pos.tag == "EnemyRandom")
		{
			if (!copiarVida)
			{
				areaPropiedades.tipoUniRand[i] = UnityEngine.Random.Range(0, enemigo.Length);
			}
			enemigos[i] = (GameObject)UnityEngine.Object.Instantiate(enemigo[areaPropiedades.tipoUniRand[i]], pos.position, pos.rotation);
		}
		if (pos.tag == "EnemyObelisk")
		{
			areaPropiedades.tipoUniRand[i] = 2;
			enemigos[i] = (GameObject)UnityEngine.Object.Instantiate(enemigo[2], pos.position, pos.rotation);
		}
		if (pos.tag == "EnemyCEntelisk")
		{
			areaPropiedades.tipoUniRand[i] = 3;
			enemigos[i] = (GameObject)UnityEngine.Object.Instantiate(enemigo[3], pos.position, pos.rotation);
		}
		if (pos.tag == "mineral")
		{
			areaPropiedades.tipoUniRand[i] = 4;
			enemigos[i] = (GameObject)UnityEngine.Object.Instantiate(enemigo[4], pos.position, pos.rotation);
		}
		if (pos.tag == "Boss")
		{
			areaPropiedades.tipoUniRand[i] = 5;
			enemigos[i] = (GameObject)UnityEngine.Object.Instantiate(enemigo[5], pos.position, pos.rotation);
		}
		// The marker becomes a child of the enemy, so posiciones[i] moves along with it.
		pos.parent = enemigos[i].transform;
		enemigos[i].SendMessage("tipoIA", control.NPCM, SendMessageOptions.DontRequireReceiver);
		propiedadesEne[i] = (characters)enemigos[i].GetComponent(typeof(characters));
		propiedadesEne[i].modoStandbye = standby;
		propiedadesEne[i].WorldPosicion = pos;
		propiedadesEne[i].identificador = i;
		if (pos.tag == "Boss" && bossactivacion == areaPropiedades.mision)
		{
			propiedadesEne[i].boss = true;
		}
		// A fresh spawn starts at full health and records it in enemiHP. A restored spawn takes
		// its health from enemiHP.
		if (!copiarVida)
		{
			propiedadesEne[i].vida = propiedadesEne[i].vidaMax;
			enemiHP[i] = propiedadesEne[i].vida;
		}
		else
		{
			propiedadesEne[i].vida = enemiHP[i];
		}
		if (tutorial)
		{
			// The tutorial halves the health and the damage. For example, a vidaMax of 200 becomes
			// vida 100 and vidaMax 100.
			propiedadesEne[i].vida = propiedadesEne[i].vidaMax / 2;
			propiedadesEne[i].vidaMax = propiedadesEne[i].vida;
			propiedadesEne[i].damage /= 2;
			propiedadesEne[i].damageMagic /= 2;
			propiedadesEne[i].huye = false;
		}
		enemigos[i].transform.parent = mision.transform;
	}

	public void ColocarEnemigos()
	{
		enemigos = new GameObject[posiciones.Length];
		propiedadesEne = new characters[posiciones.Length];
		for (int i = 0; i < posiciones.Length; i++)
		{
			// On a fresh area every slot spawns. Otherwise only slots with positive saved health
			// spawn, and the rest stay null in both arrays.
			if (enemisRecien)
			{
				ColocarEnemigos2(i, copiarVida: false, posiciones[i], standby: true);
			}
			else if (enemiHP[i] > 0)
			{
				ColocarEnemigos2(i, copiarVida: true, posiciones[i], standby: true);
			}
		}
	}

	/// <summary>
	/// Returns the index of the nearest living prey, comparing squared distances. 10000 means none
	/// was found. Because the start value is 1000000, prey 1000 or more units away is never chosen.
	/// </summary>
	public int distanciasPlayer(GameObject[] presas, Transform cazador, characters[] propiedadesPresa)
	{
		float menorDistancia = 1000000f;
		int posicion = 10000;
		for (int i = 0; i < presas.Length; i++)
		{
			// The null check comes first, so propiedadesPresa is not read for empty slots. This
			// matters when propiedadesPla has one entry but jugadores has two.
			if (presas[i] != null && propiedadesPresa[i].vida > 0)
			{
				float distancia = (presas[i].transform.position - cazador.position).sqrMagnitude;
				if (distancia < menorDistancia)
				{
					menorDistancia = distancia;
					posicion = i;
				}
			}
		}
		return posicion;
	}

	public void distanciasEnemigos(GameObject[] cazador, GameObject[] objetivo, characters[] propiedades, characters[] propiedadesPresa)
	{
		for (int i = 0; i < cazador.Length; i++)
		{
			if (cazador[i] == null)
			{
				continue;
			}
			// Distance is measured from the hunter's first firing point, not from its root
			// transform.
			int posicion = distanciasPlayer(objetivo, propiedades[i].posicionDisparo[0], propiedadesPresa);
			// ColocarObjetivo is sent only when the nearest prey differs from the current target.
			if (posicion != 10000 && propiedades[i].objetivo != objetivo[posicion].transform)
			{
				if (propiedades[i].IA != control.player)
				{
					cazador[i].SendMessage("ColocarObjetivo", objetivo[posicion].transform, SendMessageOptions.DontRequireReceiver);
					continue;
				}
				cazador[i].SendMessage("ColocarObjetivo", objetivo[posicion].transform, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void escogerPlayer(int numero)
	{
		// Acts only when the chosen character exists and is alive. The other character becomes an
		// NPC that follows the chosen one, and the chosen one gets player control.
		if (areaPropiedades.vidaPersonajes[areaPropiedades.posicionActual[numero]] > 0 && jugadores[numero] != null)
		{
			if (numero != 0 && jugadores[0] != null)
			{
				jugadores[0].SendMessage("tipoIA", control.NPC, SendMessageOptions.DontRequireReceiver);
				jugadores[0].SendMessage("ColocarObjetivo", posicionPlayers[0], SendMessageOptions.DontRequireReceiver);
				propiedadesPla[0].lider = jugadores[1].transform;
				propiedadesPla[0].modoLider = true;
				propiedadesPla[0].modoStandbye = true;
			}
			if (numero != 1 && jugadores[1] != null)
			{
				jugadores[1].SendMessage("tipoIA", control.NPC, SendMessageOptions.DontRequireReceiver);
				jugadores[1].SendMessage("ColocarObjetivo", posicionPlayers[1], SendMessageOptions.DontRequireReceiver);
				propiedadesPla[1].lider = jugadores[0].transform;
				propiedadesPla[1].modoLider = true;
				propiedadesPla[1].modoStandbye = true;
			}
			areaPropiedades.selector = numero;
			jugadores[numero].SendMessage("tipoIA", control.player, SendMessageOptions.DontRequireReceiver);
			jugadores[numero].SendMessage("ColocarObjetivo", posicionPlayers[numero], SendMessageOptions.DontRequireReceiver);
		}
	}

	public void grabarJuego()
	{
		// Saves the last anchor position recorded in Update.
		areaPropiedades.grabarPosPlayer(areaId, ultimaPosicionPlayer);
		areaPropiedades.grabarPosicionesEnemigas(areaId, posiciones, posicionesReales);
		areaPropiedades.grabarVidasEne(areaId, enemiHP, posicionesReales);
		if (fog != null)
		{
			fog.SendMessage("grabarColores");
		}
		areaPropiedades.saveFullData();
	}

	public void OnApplicationQuit()
	{
		if (!tutorial)
		{
			grabarJuego();
		}
	}

	public void OnApplicationPause(bool Pause)
	{
		// Saves only when the app is being paused, not when it resumes, and never in the tutorial.
		if (Pause && !tutorial)
		{
			grabarJuego();
		}
	}

	/// <summary>
	/// Started every frame. With two characters it exits only when both are dead, and with one it
	/// exits when the first is dead. saliendo stops repeat exits during the 3.5 seconds before the
	/// scene "selector" loads.
	/// </summary>
	public IEnumerator playersMuertes()
	{
		if (!tutorial)
		{
			if (playerTotal != 1)
			{
				if (!saliendo && areaPropiedades.vidaPersonajes[areaPropiedades.posicionActual[0]] <= 0 && areaPropiedades.vidaPersonajes[areaPropiedades.posicionActual[1]] <= 0)
				{
					saliendo = true;
					cambiadoPormuerte = true;
					yield return new WaitForSeconds(3f);
					grabarJuego();
					yield return new WaitForSeconds(0.5f);
					Application.LoadLevel("selector");
				}
			}
			else if (!saliendo && areaPropiedades.vidaPersonajes[areaPropiedades.posicionActual[0]] <= 0)
			{
				saliendo = true;
				cambiadoPormuerte = true;
				yield return new WaitForSeconds(3f);
				grabarJuego();
				yield return new WaitForSeconds(0.5f);
				Application.LoadLevel("selector");
			}
		}
		else if (!cargando && propiedadesPla[0].vida <= 0)
		{
			cargando = true;
			StartCoroutine(saveAndExitTutorial());
		}
	}

	public IEnumerator saveAndExitTutorial()
	{
		EfectosEspeciales.efectosE.crearEfecto(posicionPlayers[areaPropiedades.selector].position, transform, 3f, atach: false, efectoXF.teleport);
		yield return new WaitForSeconds(0.1f);
		if (jugadores[0] != null)
		{
			jugadores[0].SetActive(false);
		}
		if (jugadores[1] != null)
		{
			jugadores[1].SetActive(false);
		}
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("tutorial");
	}

	public IEnumerator playerswitch()
	{
		// If the selected character is dead and the other is alive, control switches after two
		// seconds. cambiadoPormuerte is set before the wait, so Update stops starting more of
		// these coroutines.
		if (areaPropiedades.selector == 0 && areaPropiedades.vidaPersonajes[areaPropiedades.posicionActual[0]] <= 0)
		{
			if (areaPropiedades.vidaPersonajes[areaPropiedades.posicionActual[1]] > 0)
			{
				cambiadoPormuerte = true;
				yield return new WaitForSeconds(2f);
				escogerPlayer(1);
			}
		}
		if (areaPropiedades.selector == 1 && areaPropiedades.vidaPersonajes[areaPropiedades.posicionActual[1]] <= 0 && areaPropiedades.vidaPersonajes[areaPropiedades.posicionActual[0]] > 0)
		{
			cambiadoPormuerte = true;
			yield return new WaitForSeconds(2f);
			escogerPlayer(0);
		}
	}

	public IEnumerator saveAndExit()
	{
		EfectosEspeciales.efectosE.crearEfecto(posicionPlayers[areaPropiedades.selector].position, transform, 3f, atach: false, efectoXF.teleport);
		yield return new WaitForSeconds(0.1f);
		if (jugadores[0] != null)
		{
			jugadores[0].SetActive(false);
		}
		if (jugadores[1] != null)
		{
			jugadores[1].SetActive(false);
		}
		// Saves after both characters are hidden, then loads the selector scene.
		grabarJuego();
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("selector");
	}

	public void salir(bool si)
	{
		// Time scale is restored before the coroutine starts, because WaitForSeconds uses scaled
		// time and would stall at zero.
		Time.timeScale = 1f;
		if (si)
		{
			saliendo = true;
			StartCoroutine(saveAndExit());
		}
		else
		{
			saliendo = false;
		}
	}

	public void esperarParaSalir()
	{
		PopUpControlGUI.Show("Exit?", salir);
		// While the popup is open, time is stopped, so the running WaitForSeconds coroutines pause
		// as well.
		Time.timeScale = 0f;
	}

	public void colocarMagia()
	{
		int magia = (int)propiedadesPla[areaPropiedades.selector].magia;
		if (magia_ != magia)
		{
			// Sends the magic value divided by ten, and only when it changes. For example, 57.9
			// truncates to 57 and sends 5.
			controles.BroadcastMessage("ponerMagia", magia / 10);
			magia_ = magia;
		}
	}

	public void Update()
	{
		if (!esperar)
		{
			// Enemies first target the players, then the players target the enemies.
			distanciasEnemigos(enemigos, jugadores, propiedadesEne, propiedadesPla);
			distanciasEnemigos(jugadores, enemigos, propiedadesPla, propiedadesEne);
			// The selection change is applied only when no camera change is in progress. selc
			// remembers the last selection applied.
			if (!camaraSeguir.cambiandoCamaras && selc != areaPropiedades.selector)
			{
				selc = areaPropiedades.selector;
				escogerPlayer(selc);
			}
			colocarMagia();
			// A new coroutine is started every frame; each one checks deaths immediately and only
			// waits once a death condition holds, until one of them starts leaving.
			StartCoroutine(playersMuertes());
		}
		if (!cambiadoPormuerte)
		{
			StartCoroutine(playerswitch());
		}
		if (!saliendo && !tutorial && Input.GetKeyDown(KeyCode.Escape))
		{
			esperarParaSalir();
		}
		// Runs even before Start ends, so ultimaPosicionPlayer tracks the selected anchor at all
		// times.
		if (posicionPlayers[areaPropiedades.selector] != null)
		{
			ultimaPosicionPlayer = posicionPlayers[areaPropiedades.selector].position;
		}
	}
}
