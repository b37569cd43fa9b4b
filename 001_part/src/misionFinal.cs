using UnityEngine;
using System.Collections;
using System;
using Boo.Lang.Runtime;

[System.Serializable]
public class misionFinal : MonoBehaviour{
	
	public GameObject[] players;
	public GameObject[] enemigo;
	public GameObject posEnemigo;
	
	public GameObject dialogos;
	public GameObject controles;
	public GameObject botones;
	public GameObject posPlayer;
	public GameObject guiHelp;
	public Transform healingPoint;
	public Transform posicionEnemigos;
	public GameObject posHuida;
	private Transform[] posicionPlayers;
	private Transform[] posicionesEnemigos;
	
	private GameObject[] enemigos;
	private characters[] propiedadesPla;
	private characters[] propiedadesEne;
	[System.NonSerialized] public static GameObject[] jugadores;
	
	[System.NonSerialized] public static Transform[] posHuidas;
	
	private int totalEnemigos=5;
	private int totalPlayers;
	private int oleadaNum;
	private int oleadaPlayers=1;
	private int muertesPlayer;
	private UnityScript.Lang.Array muertes = new UnityScript.Lang.Array();
	private bool[] posicionesID;
	private bool[] tunelesMuertos;
	private int tunelesDestruidos;
	
	private float vidaTemp;
	
	private bool desactivarEmision;
	
	//** boss
	private int mandados=2;
	private int bossID;
	private bool esperarFinal;
	
	private bool bossCreado;
	
	private bool dialogoFinal_;
	private int actual=34, maximo=36;
	
	//** itemes 
	private GameObject element;
	
	private int magia_=1000;
	
	public virtual void Awake(){
		posicionesHuida(posHuida);
		// NPCs use their own copy of the escape points, so later changes to posHuidas do not reach
		// them.
		inteligeniaNPC.posHuidas= new Transform[posHuidas.Length];
		Array.Copy(posHuidas,inteligeniaNPC.posHuidas,posHuidas.Length);
		
		//area de propiedades
		areaPropiedades.recogerInstantaneo=true;//** activa el score primeiro
		areaPropiedades.selector=0;//** selecciona el player
		
		//** contar subojects primero
		contarSubOjects(posPlayer,true);
		contarSubOjects(posEnemigo,false);
		
		
		//** le hace la copia de los players 
		jugadores=new GameObject[posicionPlayers.Length];
		propiedadesPla = new characters[jugadores.Length];
		
		//** le hace la copia de enemigos
		enemigos = new GameObject[totalEnemigos];
		propiedadesEne= new characters[totalEnemigos];
		
		
		//*players
		
		StartCoroutine( jugadorPropiedades(0, areaPropiedades.posicionActual[areaPropiedades.selector], 0, true) );
		
		// Both arrays match the number of enemy spawn points found in contarSubOjects, so that
		// call has to run first.
		posicionesID = new bool[posicionesEnemigos.Length];//<= zones avilables
		tunelesMuertos = new bool[posicionesEnemigos.Length];//<= tuneles destruidos
		
		ColocarEnemigos(true);//** colocar enemigos
		StartCoroutine(jugadorPropiedades(1,0,1, true));
		StartCoroutine(jugadorPropiedades(2,0,2, true));
		StartCoroutine(jugadorPropiedades(3,0,3, true));
		
		//** totales
		totalPlayers= jugadores.Length;
		// The camera follows slot 0, which the first jugadorPropiedades call has already filled.
		camaraSeguir.target[0]=jugadores[0].transform;
		
		
		totalEnemigos=enemigos.Length;
		
		//** lista de muerte
		muertes=(UnityScript.Lang.Array) new bool[enemigos.Length];
		
		mandarOleada(0,5, true);//** modo standbye //* mandar la primera oleada
	}
	
	public virtual IEnumerator Start(){
		controles=GameObject.Find("Stickcontrol");
		element = GameObject.FindWithTag("elements");
		if(element!=null)element.SetActive(false);
		
		
		botones.SetActive(false);
		
		yield return new WaitForSeconds(2);
		StartCoroutine(pedirDialogos());
		
	}
	
	public virtual void posicionesHuida(GameObject objeto)
	{
		Component[] subOjectos= objeto.GetComponentsInChildren(typeof(Transform));
		
		int totalHijos= subOjectos.Length;
		Transform nuevoSubObjeto = null;
		
		Transform objetoPadre = objeto.transform;
		
		Transform[] auxiliarGrupo = new Transform[totalHijos];
		int numeroAuxGrupo = 0;
		
		for(int i=0; i< totalHijos; i++)//* extraer subObjectos
		{
			nuevoSubObjeto = subOjectos[i] as Transform;
            // Only direct children count; the parent and deeper descendants are skipped.
            if (nuevoSubObjeto == objetoPadre) continue;
            if (nuevoSubObjeto.parent != objetoPadre) continue;
			
			auxiliarGrupo[numeroAuxGrupo] = nuevoSubObjeto;
			numeroAuxGrupo ++;
			
			
		}
		//** pasa al array principal
		posHuidas= new Transform[numeroAuxGrupo];
		Array.Copy(auxiliarGrupo, posHuidas, numeroAuxGrupo);
		
	}
	/////////////////
	/// cuadros dialogos
	///  
	/////////////////////////
	public virtual IEnumerator pedirDialogos(){
		
		// Dialogue lines run from actual up to maximo; once they meet, the fight starts and maximo
		// moves to 39 for the closing lines, and after the boss dies the reward follows.
		if (maximo != actual)
		{
			jugadores[0].SendMessage("tipoIA", control.NPC);
			
			//* poner todo off, no necesario aqui Parte Dialogo
			if(element!=null)element.SetActive(false);
			controles.SetActive(false);
			botones.SetActive(false);
			controles.SetActive(false);
			
			//** scripted dialogos
			DialogData dialogo = DialogControl.GetDialog("Chapter1",actual);
			dialogos.SetActive(true);
			var dialogoSTR= dialogo.actor+":"+dialogo.dialog;
			dialogos.BroadcastMessage("colocarTexto", dialogoSTR);
			dialogos.BroadcastMessage("colocarImagen", dialogo.actor);
			
			actual+=1;
		}
		else if(!dialogoFinal_)
		{
			actual=maximo;
			maximo=39;
			
			if(element!=null)element.SetActive(true);
			controles.SetActive(true);
			botones.SetActive(true);
			
			dialogos.SetActive(false);
			
			empezar();//** parte de la pelea
			yield return new WaitForSeconds(2);
			jugadores[0].SendMessage("tipoIA", control.player, SendMessageOptions.DontRequireReceiver);
		}
		else StartCoroutine(recompensa());//**recompensa
		
	}
	////////////////
	/// contador de muertes oleadas
	///  
	/////////////////////////
	
	public virtual void conteoSumarMuertesPlayer(){
		muertesPlayer+=1;
		// Reinforcements arrive once more than totalPlayers minus 2 players have died, e.g. with 4
		// players on the second death.
		if(muertesPlayer>totalPlayers-2) mandarOleadaPlayers(0, 3);
	}
	
	public virtual IEnumerator conteoSumarMuertes(int id){
		muertes[id]=true;
		var contar =contarMuerteEnemigo();
		// Recounted here because mandarOleada, crearBoss and tentaculosBoss grow the enemigos
		// array; the wave thresholds below are measured against its current length.
		totalEnemigos=enemigos.Length;
		// Next wave goes out when the dead count equals length minus the 5 initial tunnel bodies
		// minus mandados; mandados is one less than the last wave size, so this fires when all but
		// one of that wave are dead.
		if(contar== totalEnemigos-5-mandados)
		{
			
			yield return new WaitForSeconds(3);
			mandarOleada(0,3, false);
			
		}
		
		// Boss appears only after emission is switched off on wave 3 and every spawned enemy
		// except the 5 tunnel bodies is dead; oleadaNum then moves past 3 so this cannot fire
		// twice.
		if(desactivarEmision && oleadaNum==3 && contar== totalEnemigos-5)
		{
			crearBoss();
			oleadaNum+=1;
		}
		
		
	}
	
	public virtual void crearBoss(){
		esperarFinal=true;
		var anterior= enemigos.Length;
		
		// The boss takes the slot just past the old end, so bossID is the old length, e.g. 12
		// enemies means the boss sits at index 12.
		bossID=anterior;
		
		var auxEnemigos= new GameObject[anterior+1];//** el nuevo enemigo se coloca primero 
			
		if(enemigos.Length<auxEnemigos.Length)
		{
			Array.Copy(enemigos, auxEnemigos, enemigos.Length);
			enemigos= new GameObject[auxEnemigos.Length]; 
			enemigos=auxEnemigos;
			
			//** para las propiedades
			var auxPropiedad= new characters[auxEnemigos.Length];
			Array.Copy(propiedadesEne, auxPropiedad,propiedadesEne.Length);
			propiedadesEne=new characters[auxEnemigos.Length];
			propiedadesEne=auxPropiedad;
			
			//** cambiar la posicion de los enemigos
			
			var suma=posEnemigo.transform.position.x+50;
			var posiciones=posEnemigo.transform.position;
			posiciones.x=suma;
			posEnemigo.transform.position=posiciones;
			
			//** colocar enemigo 
			ColocarEnemigos2(anterior, 4, 2, 0, false);
		}
		// Update checks the boss's vida only while this is true; before the boss exists that slot
		// has no characters, so the flag must be set last.
		bossCreado=true;//** para activar la muerte del boss, sino al principio el vid es 0 y no se ataca
	}
	
	
	////////////////////
	///  trnentaculos en el centro
	///  
	/////////////////////
	
	public virtual void tentaculosBoss(Vector3[] posiciones){
		
		// The first three spawn points are moved to the tentacle positions, so the caller must
		// pass at least three positions.
		posicionesEnemigos[0].position=posiciones[0];
		posicionesEnemigos[1].position=posiciones[1];
		posicionesEnemigos[2].position=posiciones[2];
		
		var anterior= enemigos.Length;
		
		var auxEnemigos= new GameObject[enemigos.Length+3];//** el nuevo enemigo se coloca primero 
			
		if(enemigos.Length<auxEnemigos.Length)
		{
			Array.Copy(enemigos, auxEnemigos, enemigos.Length);
			enemigos= new GameObject[auxEnemigos.Length]; 
			enemigos=auxEnemigos;
			
			//** para las propiedades
			var auxPropiedad= new characters[enemigos.Length];
			Array.Copy(propiedadesEne, auxPropiedad,propiedadesEne.Length);
			propiedadesEne=new characters[enemigos.Length];
			propiedadesEne=auxPropiedad;
			
			
			//** colocar enemigo 
			ColocarEnemigos2(anterior, 1, 0, 0, false);
			ColocarEnemigos2(anterior+1, 0, 1, 0, false);
			ColocarEnemigos2(anterior+2, 1, 2, 0, false);
			
		}
		
	}
	
	
	
	/////////////////////////////
	/// boleanos para contar muertes 
	/// 
	//
	/////////////////////
	
	public virtual int contarMuerteEnemigo(){
		var muertos = 0;
		// muertes holds one flag per enemy slot and is pushed in step with each spawn in
		// mandarOleada; the slots added by crearBoss and tentaculosBoss get no flag here.
		for(int i=0; i<muertes.length; i++) if (RuntimeServices.ToBool(muertes[i])) muertos++;
		return muertos;
	}
	
	///////////////////////
	/// destruye tunel
	/// 
	/////////////////////
	
	public virtual IEnumerator sumartunelDestruido(int id_){
		tunelesMuertos[id_]=true;
			
		tunelesDestruidos+=1;//** pone true que hay 1 mas destruido
		// A new wave comes only when all 5 tunnels are destroyed and emission is still on; the
		// counter drops by 5 afterwards so the next wave again needs 5.
		if(desactivarEmision==false && tunelesDestruidos==5)//** si son 5 destruidos mandar una nueva oleada
		{
			yield return new WaitForSeconds(1);
			
			oleadaNum+=1;//** cuando mueren, la cantidad crece, mas 2 enemigos
			
			// Clears the destroyed flags so every tunnel can be picked again by escogerPosAzar for
			// the next wave.
			for(int i=0;i<posicionesID.Length;i++)tunelesMuertos[i]=false;//** para volver a usarlos
			
			var suma=posEnemigo.transform.position.x+40;
			var posiciones=posEnemigo.transform.position;
			posiciones.x=suma;
			posEnemigo.transform.position=posiciones;
			

			//** mandar cuerpos primero y oleada de enemigos
			ColocarEnemigos(false);
			yield return new WaitForSeconds(3);
			mandarOleada(0,5, false);
			tunelesDestruidos-=5;
			if(oleadaNum==3) desactivarEmision=true;//** descativa el emisor de energia
		}
	}
	
	/////////////////
	/// mandar una nueva oleada
	///  
	/////////////////////////
	
	public virtual void mandarOleada(int tipo, int cantidad, bool stand){
		var tuneles=0;
		// Free tunnels get posicionesID false so escogerPosAzar may pick them; destroyed ones are
		// marked as taken.
		for(int i=0; i<posicionesID.Length; i++)//*revisa los tuneles si estan destruidos 
			if(!tunelesMuertos[i])
			{
				posicionesID[i]=false;
				tuneles+=1;
			
			}
			else posicionesID[i]=true;
		//** diferentes ondas
		if(oleadaNum==2)cantidad=2;
		if(oleadaNum==3)cantidad=2;
		
		// Limits the wave to the number of free tunnels; without this escogerPosAzar would loop
		// forever once every posicionesID is true.
		if(tuneles<cantidad)cantidad=tuneles; //** si hay menos tuneles libres que los que se quieren mandar cambia la cantidad a mandar
		// mandados feeds the threshold in conteoSumarMuertes, e.g. a wave of 2 sets it to 1.
		mandados=cantidad-1;
		
		var anterior= enemigos.Length;
			
		// New length is the current length plus the wave size; when cantidad is 0 the arrays stay
		// as they are and nothing spawns.
		var auxEnemigos= new GameObject[anterior+cantidad];
			
		if(enemigos.Length<auxEnemigos.Length)
		{
			Array.Copy(enemigos, auxEnemigos, enemigos.Length);
			enemigos= new GameObject[auxEnemigos.Length]; 
			enemigos=auxEnemigos;
			
			//** para las propiedades
			var auxPropiedad= new characters[auxEnemigos.Length];
			Array.Copy(propiedadesEne, auxPropiedad,propiedadesEne.Length);
			propiedadesEne=new characters[auxEnemigos.Length];
			propiedadesEne=auxPropiedad;
			
			//****///
			for(int i=anterior; i<propiedadesEne.Length; i++)
			{
				var posicion = escogerPosAzar();
				var oleadaRazaID=oleadasID();//** id de oleadas
				// Triggers particles on the object already in the slot at the tunnel's index
				// before that slot's new enemy is placed.
				if(enemigos[posicion]!=null)enemigos[posicion].BroadcastMessage("prenderParticulas",  SendMessageOptions.DontRequireReceiver);//** activa las particulas
				ColocarEnemigos2(i, oleadaRazaID, posicion,0, stand);
				// Keeps muertes the same length as enemigos so the enemy's identificador can index
				// its death flag.
				muertes.push(false);
			}
			
		}
	}
	
	public virtual int oleadasID(){
		var raza=0;
		if(oleadaNum==0) raza=0;
		else if(oleadaNum==1)//** oleada 2
			{ 	
				// On the second wave 0 to 6 of 10 gives race 0, so about 70% race 0 and 30% race
				// 1.
				raza=UnityEngine.Random.Range(0, 10);
				if(raza<7)raza=0;// 70%
				else raza=1;
			}
			
		else if(oleadaNum==2) raza=UnityEngine.Random.Range(0, 2);//**
			
		else if(oleadaNum==3) raza=2;
			
		return raza;
	}
	
	public virtual int escogerPosAzar(){
		var posicion=0;
		do//*revisa los tuneles si estan destruidos
			{
				posicion=UnityEngine.Random.Range(0, posicionesEnemigos.Length);
			}
		while(posicionesID[posicion]==true);
		// Marks the chosen tunnel as taken so two enemies of the same wave never share it.
		posicionesID[posicion]=true;
		return posicion;
	}
	
	////////////////////
	/// mandar oleada de player auxiliares
	///  
	/////////////////////////
	
	public virtual void mandarOleadaPlayers(int tipo, int cantidad){
		oleadaPlayers+=1;
		totalPlayers=jugadores.Length;
			
		var auxJugadores= new GameObject[totalPlayers+cantidad];//** el nuevo enemigo se coloca primero 
			
		Array.Copy(jugadores, auxJugadores, totalPlayers);
		jugadores= new GameObject[totalPlayers+cantidad]; 
		jugadores=auxJugadores;
			
		//** para las propiedades
		var auxPropiedad= new characters[totalPlayers+cantidad];
		Array.Copy(propiedadesPla, auxPropiedad,totalPlayers);
		propiedadesPla=new characters[totalPlayers+cantidad];
		propiedadesPla=auxPropiedad;
			
		//****///
		var pos=0;
		for(int i=totalPlayers; i<propiedadesPla.Length; i++)
		{
			// Spawn points wrap around when there are more new players than player positions.
			if(pos>=posicionPlayers.Length)pos=0;
			StartCoroutine( jugadorPropiedades(i,tipo, pos, false));
			pos+=1;
		}
		
		totalPlayers=jugadores.Length;
	}
	
	/////////////////////////////////////
	/// empezar cuando terminal la vpz "empezar"
	///  
	/////////////////////
	
	public virtual void empezar(){
		for(int i=0; i<propiedadesPla.Length; i++)
			propiedadesPla[i].modoStandbye=false;
		
		for(int i=0; i<propiedadesEne.Length; i++)
			propiedadesEne[i].modoStandbye=false;
	}
	
	
	/////////////////////////////////////
	/// subObjectos contados
	///  
	/////////////////////
	
	public virtual void contarSubOjects(GameObject objeto, bool jugadores){
		//*comparando objectos
		Component[] subOjectos= objeto.GetComponentsInChildren(typeof(Transform));
		
		var totalHijos= subOjectos.Length;
		Transform nuevoSubObjeto = null;
		
		var objetoPadre = objeto.transform;
		
		var auxiliarGrupo = new Transform[totalHijos];
		var numeroAuxGrupo = 0;
		
		for(int i=0; i<totalHijos; i++)//* extraer subObjectos
		{
			nuevoSubObjeto = subOjectos[i] as Transform;
            if (nuevoSubObjeto == objetoPadre) continue;
            if (nuevoSubObjeto.parent != objetoPadre) continue;
			
			auxiliarGrupo[numeroAuxGrupo] = nuevoSubObjeto;
			numeroAuxGrupo ++;
			
			
		}
		//** pasa al array principal
		if(jugadores) {
			posicionPlayers= new Transform[numeroAuxGrupo];
			Array.Copy(auxiliarGrupo, posicionPlayers, numeroAuxGrupo);
		}
		else{
			posicionesEnemigos= new Transform[numeroAuxGrupo];
			Array.Copy(auxiliarGrupo, posicionesEnemigos, numeroAuxGrupo);
		}
	}
	
	/////////////////////////////////////
	/// jugadoressss
	/// desde el area hasta el ultimo	 
	/////////////////////
	
	public virtual IEnumerator jugadorPropiedades(int i, int id, int pos, bool stand){
		
		jugadores[i] = (GameObject) Instantiate(players[ id ], posicionPlayers[ pos ].position, posicionPlayers[ pos ].rotation);
		propiedadesPla[i]=(characters) jugadores[i].GetComponent(typeof(characters));
		
		
		// Slot 0 is the main player; its health comes from the saved stats of the chosen character
		// instead of the prefab's vidaMax.
		if(i==0)//* lo busca dentro del grupo area propiedades jugador-main
		{
			jugadores[i].SendMessage("tipoIA", control.NPC);
			jugadores[i].SendMessage("ColocarObjetivo", posicionPlayers[ pos ] ); 
			
			propiedadesPla[i].vida= areaPropiedades.pedirVitalidades(id);
			propiedadesPla[i].vidaMax= areaPropiedades.pedirVitalidades(id);
			
			propiedadesPla[i].modoStandbye=stand;

		}
		else
		{
			jugadores[i].SendMessage("tipoIA", control.NPC);
			jugadores[i].SendMessage("ColocarObjetivo", posicionPlayers[ pos ] ); 
			
			// Helpers follow the main player, so slot 0 must be spawned before them, as Awake
			// does.
			if(jugadores[0]!=null)propiedadesPla[i].lider=jugadores[0].transform;
			propiedadesPla[i].modoLider=false;
			
			propiedadesPla[i].modoStandbye=stand;
			
			propiedadesPla[i].habilidad1[0]=unidadHabilidades.escudo;
				
			//** datos de las vidas, velocidad...
			propiedadesPla[i].vida=propiedadesPla[i].vidaMax;
		}
		
		
		propiedadesPla[i].identificador=i;
		
		propiedadesPla[i].raza=id;
		yield return new WaitForSeconds(0.5f);
		// Reparenting waits half a second after spawning.
		jugadores[i].transform.parent=posPlayer.transform;//* objecto del nivel
	}
	
	/////////////////////////////////////
	/// enemigos
	/// todos  
	/////////////////////
	
	public virtual void ColocarEnemigos(bool stand){
		for(int i=0; i<posicionesEnemigos.Length; i++)
			ColocarEnemigos2(i, 3, i, 8, stand);
	}
	
	public virtual void ColocarEnemigos2(int i, int id, int pos, float distancia, bool stand){
		var inicio = posicionesEnemigos[ pos ].position;
		inicio.x=inicio.x+distancia;
		
		enemigos[i] = (GameObject) Instantiate(enemigo[ id ], inicio, posicionesEnemigos[ pos ].rotation);
		
		
		enemigos[i].SendMessage("tipoIA", control.NPCM);
		
		propiedadesEne[i]=(characters) enemigos[i].GetComponent(typeof(characters));
		propiedadesEne[i].modoStandbye=stand;
		propiedadesEne[i].huye=false;
		propiedadesEne[i].identificador=i;
				
		//** datos de las vidas, velocidad...
		propiedadesEne[i].vida=propiedadesEne[i].vidaMax;
		
		enemigos[i].transform.parent=posicionEnemigos;//* objecto del nivel
	}
	
	/////////////////////////////
	/// vectores de distancia
	/// 
	//
	/////////////////////
	public virtual int distanciasPlayer(GameObject[] presas, Transform cazador, characters[] propiedadesPresa){
		
		var cercania_= 1000000.0f;
		var distancia_= 0.0f;
		// 10000 is the "no target" result when every prey is null or dead; callers must check it
		// before indexing.
		var posicion = 10000;
		
		for(int i=0;  i<presas.Length; i++)
		{
			if(presas[i]==null) continue;//** no hay
			if(propiedadesPresa[i].vida<=0)continue;//* esta muerto
			
			distancia_ = Vector3.Distance(presas[i].transform.position, cazador.position);
			
			
			if(cercania_>distancia_)
			{
				cercania_ = distancia_;
				posicion = i;
			}
			
		}
		return posicion;
	}
	
	public virtual void distanciasEnemigos(GameObject[] cazador, GameObject[] objetivo, characters[] propiedades, characters[] propiedadesPresa){
		for(int i=0; i<cazador.Length; i++)
			if(cazador[i]!=null)
			{
				var posicion=distanciasPlayer(objetivo, propiedades[i].posicionDisparo[0], propiedadesPresa);
				// Sends a new target only when the nearest live one differs from the current
				// objetivo, so targets are not reset every frame.
				if(posicion!=10000&&propiedades[i].objetivo!=objetivo[posicion].transform)
					if(propiedades[i].IA != control.player)
						cazador[i].SendMessage("ColocarObjetivo", objetivo[posicion].transform, SendMessageOptions.DontRequireReceiver);
					else
						cazador[i].SendMessage("ColocarObjetivo", objetivo[posicion].transform, SendMessageOptions.DontRequireReceiver);
				
			}
	}
	
	public virtual  void grabarJuego() {areaPropiedades.grabarminerales(false);}//*1.3 save

	public virtual  void esperarParaSalir(){
		// Freezes the game while the popup is open; salir sets timeScale back to 1 for either
		// answer.
		Time.timeScale= 0;
		
		PopUpControlGUI.Show("Exit?",salir);
		
	}
	
	public virtual  IEnumerator saveAndExit(){
		
		EfectosEspeciales.efectosE.crearEfecto(posicionPlayers[ areaPropiedades.selector ].position, transform, 3, false, efectoXF.humo);
		yield return new WaitForSeconds(0.1f);
		
		if(jugadores[0]!=null) jugadores[0].SetActive(false);
		// Assumes at least two players exist, which Awake guarantees by spawning slots 0 to 3.
		if(jugadores[1]!=null)jugadores[1].SetActive(false);
		grabarJuego();
		yield return new WaitForSeconds(0.3f);
		if(element!=null)element.SetActive(true);
		controles.SetActive(true);
		botones.SetActive(true);
		
		Application.LoadLevel("selector");
	}
		
	
	public virtual  void salir(bool si)
	{
		Time.timeScale= 1;//* si o no, el tiempo se activa primero
		
		if(si) StartCoroutine(saveAndExit());

	}
	/////////////////////////////
	/// curacion del jugador
	/// 
	//
	/////////////////////
	
	public virtual  void recoverMain() {
		if(propiedadesPla[0].vida>0)
		{
			var distancia = Vector3.Distance(healingPoint.position, jugadores[0].transform.position);
			if(distancia<5)
			{
				// Healing accumulates in a float at 10 points per second and is stored as a whole
				// number, since per-frame gains are too small for int. Damage taken since the last
				// frame, or life on arrival, is taken over first.
				if((int)vidaTemp!=propiedadesPla[0].vida) vidaTemp=propiedadesPla[0].vida;
				vidaTemp+=10*Time.deltaTime;
			
				propiedadesPla[0].vida= (int) vidaTemp;
			
				if(propiedadesPla[0].vida>propiedadesPla[0].vidaMax)
				{
					propiedadesPla[0].vida=propiedadesPla[0].vidaMax;
					vidaTemp = propiedadesPla[0].vidaMax;
				}
				propiedadesPla[0].actualizarVida();
			}
			else vidaTemp=propiedadesPla[0].vida;
		}
	}
	
	public virtual void revive(bool si){
		Time.timeScale= 1;
		
		if(si)
		{
			// Revive always costs 1000 crystals; muertePlayer offers it only when the balance is
			// at least 1000, and the new balance is saved at once.
			areaPropiedades.cristales-=1000;
			areaPropiedades.grabarminerales(true);//* save and encriptar
			
			propiedadesPla[0].vida=propiedadesPla[0].vidaMax;
			propiedadesPla[0].estado="standbye";
			propiedadesPla[0].muerte=false;
			propiedadesPla[0].nav.enabled=true;
			propiedadesPla[0].collider.enabled=true;
		
			jugadores[0].BroadcastMessage("cambiaranimacion","Standbye",  SendMessageOptions.DontRequireReceiver);//* recover
		}
		else StartCoroutine(saliendo());
	}
	
	public virtual IEnumerator saliendo(){
		propiedadesPla[0].muerte=true;
		propiedadesPla[0].nav.enabled=false;
		propiedadesPla[0].estado="muerte";
		
		yield return new WaitForSeconds(2);
		
		EfectosEspeciales.efectosE.crearEfecto(jugadores[0].transform.position, transform, 3, false, propiedadesPla[0].muerteEfecto);
		yield return new WaitForSeconds(0.2f);
		jugadores[0].SetActive(false);
		StartCoroutine(saveAndExit());
		
	}
	public virtual  IEnumerator muertePlayer(){//** si es el main principal
		if(areaPropiedades.cristales>=1000)
		{
			//**  esperas y preguntas
			
			if(LanguageControl.language== SystemLanguage.Spanish)PopUpControlGUI.Show("Restaurar Ahora: 1000", revive);
			else PopUpControlGUI.Show("Recover Now: 1000", revive);
			
			// Paused until the player answers; revive restores timeScale to 1.
			Time.timeScale= 0;
				
		}
		else
		{
			yield return new WaitForSeconds(2);//** esperas y sales 
			StartCoroutine(saveAndExit());
		}
		
	}
	
	/////////////////////////////
	/// boss dialogo final
	/// 
	//
	/////////////////////
	
	public virtual  IEnumerator dialogoFinal(){
		yield return new WaitForSeconds(2);
		StartCoroutine(pedirDialogos());
	}
	
	/////////////////////////////
	/// recompensa
	/// siguiente mission
	//
	/////////////////////
	
	public virtual  IEnumerator recompensa(){
		controlMisiones.inicio=true;
		yield return new WaitForSeconds(3);
		
		// Mission 10 pays 3000 and moves the mission counter forward; replaying any other gives
		// 1000.
		if(areaPropiedades.mision==10){ areaPropiedades.cristales+=3000; areaPropiedades.mision+=1;}
		else areaPropiedades.cristales+=1000;
		
		areaPropiedades.grabarMision(areaPropiedades.mision);
		areaPropiedades.grabarminerales(false);
			
		StartCoroutine(saveAndExit());
	}

	/////////////////
	/// magia poner
	/// 
	//
	////////////////////
	
	public virtual  void colocarMagia(){
		var magI= (int) propiedadesPla[ areaPropiedades.selector ].magia;
		// The controls get a new magic value only when it changes, and it is shown divided by 10;
		// the starting 1000 forces the first update.
		if(magia_!=magI)
		{
			controles.BroadcastMessage("ponerMagia",magI/10,  SendMessageOptions.DontRequireReceiver);
			magia_=magI;
		}
	}
	/////////////////////////////
	/// block de senia
	/// updates
	////////////////////
	public virtual  void Update () {
		//checar la distancia de cada uno
		distanciasEnemigos(enemigos, jugadores, propiedadesEne, propiedadesPla);
		distanciasEnemigos(jugadores, enemigos, propiedadesPla, propiedadesEne);
		
		recoverMain();
		
		// The boss's death starts the final dialogue once; clearing bossCreado keeps later frames
		// from starting it again.
		if(bossCreado && propiedadesEne[bossID].vida<=0)
		{
			bossCreado=false;
			dialogoFinal_=true;
			StartCoroutine(dialogoFinal());//**guarda
		}
		
		colocarMagia();
		
	}
}
