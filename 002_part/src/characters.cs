/*
 * Runs one combat unit that is driven either by player buttons and joystick or by an NPC state
 * machine. FixedUpdate is the hub: each step it runs estados_function, which routes to
 * estadosPlayer or to the leader-following sub-states and maquina_estados. It then broadcasts
 * mensaje as the animation name only when it changes, and regenerates mana. Attacks are coroutines
 * that share atacando, mensaje, estado and magia, and most finish through
 * esperarDespuesUsarHabilidad, which resets them and lets an NPC pick its next attack. Hits arrive
 * as the HacerDamage message, and deaths are reported upward with SendMessageUpwards.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class characters : MonoBehaviour  {
	
	 
	/// <summary>
	/// When true, Start skips propiedadesClase.propiedadesUnidad, and huyendo_Funt keeps the flee
	/// points it already had instead of drawing new ones from inteligeniaNPC.posHuidas.
	/// </summary>
	public bool animacion;
	public bool boss;
	public bool mostrarBarraVida;
	/// <summary>
	/// Mineral, Boss and construccion units skip estados_function in FixedUpdate, and a Boss calls
	/// bossIA instead. Mineral units take a flat 10 per hit, and Mineral and construccion units
	/// have their own death paths in HacerDamage.
	/// </summary>
	public unidadClase unidad = unidadClase.Nulo;
	/// <summary>
	/// Slot 0 set to Nulo means the unit has no abilities, and escogerAtaque then keeps the basic
	/// attack. An NPC may also roll slot 1 in habilidadEspecial when the array has a second entry
	/// that is not Nulo.
	/// </summary>
	public unidadHabilidades [] habilidad1 = new unidadHabilidades[1];
	public int vidaMax = 100;
	public int vida = 100;
	/// <summary>
	/// A float because it changes by Time.deltaTime: recoverMagia adds magiaMax/5 per second and
	/// the beam in levantarBoton drains 12 per second, while abilities cost 10 in a single step.
	/// </summary>
	public float magia = 30;
	public int magiaMax = 30;
	
	/// <summary>
	/// Basic hit damage: melee raycasts send it as it is, the charge triples it, and basic
	/// projectiles use it. damageMagic is used for ability projectiles and missiles. Start may
	/// overwrite this value for units that are not NPCM.
	/// </summary>
	public int damage = 20;
	public int damageMagic = 20;
	/// <summary>
	/// Lets huyendo_Funt send the unit fleeing after an attack; when false, the unit keeps
	/// fighting.
	/// </summary>
	public bool huye;
	/// <summary>
	/// One projectile is spawned per entry. Entry 0 also gives the height and forward direction of
	/// the melee raycast and is passed as the transform for hit effects, so it must be set even on
	/// melee units.
	/// </summary>
	public Transform []posicionDisparo;
	public bool dobleArmaMele;
	public Transform posicionAtaque;
	/// <summary>
	/// Index 0 sets the height of blood and death effects, and the charge and the double melee
	/// attack use indices 0 and 1, so those need two entries.
	/// </summary>
	public Transform[] manos;
	public GameObject barraVida;
	
	/// <summary>
	/// HacerDamage picks one entry at random when an NPCM unit that is neither Mineral nor Boss
	/// dies, so such units need at least one entry.
	/// </summary>
	public efectoXF [] mineralMuerte;
	
	public tipoUnidad tipo;
	public float distancia = 0.5f;
	public float rangoVision = 30;
	/// <summary>
	/// Base time in seconds for wind-ups and cooldowns. With delay 3, lanzamiento waits 3, 6 or 21
	/// s before firing, melee recovers for 1.5 s, and esperarDespuesUsarHabilidad idles 3 s before
	/// the next choice.
	/// </summary>
	public float delay = 3; 
	
	public GameObject proyectil;
	public float alcanceLargo = 20;
	public float alcanceCorto = 3;
	/// <summary>
	/// Passed with rangoVision to metodo.comprobarDistancias in maquina_estados; modoLider is
	/// passed the same way when distance to lider is checked.
	/// </summary>
	public bool modoStandbye;
	public bool modoAsedio;
	public bool modoLider;
	
	
	/// <summary>
	/// Selects which controller runs the unit. ColocarPropiedadesIA reads it only from Start, so
	/// setting it later through tipoIA changes behaviour but not the tag, layer or hit masks.
	/// </summary>
	public control IA;
	public efectoSoud golpeMeleSound = efectoSoud.nulo;
	/// <summary>
	/// The current target. maquina_estados reads it in the atacando state, and animacionPies and
	/// the touch branch of posMouse read it directly, so those paths need it set.
	/// </summary>
	public Transform objetivo;
	public Joystick joyLeft;
	public int identificador;
	/// <summary>
	/// The leader that NPC and NPCM units follow. Both sub-states measure distance to it and
	/// asercar walks to its position, so it must be set for those units.
	/// </summary>
	public Transform lider;
	
	public efectoXF efectoMele1;
	public efectoXF efectoMele2;
	public efectoXF efectoDist;
	
	public efectoXF rastro = efectoXF.rastro;
	public efectoXF sangre = efectoXF.blood1;
	public efectoXF muerteEfecto = efectoXF.teleport;
	/// <summary>
	/// Detached from this unit when the unit dies; for units that are not NPCM it also receives
	/// desaparecer.
	/// </summary>
	public Transform WorldPosicion;
	
	/// <summary>
	/// Animation name. FixedUpdate broadcasts it as cambiaranimacion to this object and its
	/// children whenever it differs from mensaje_, so assigning the same value again has no effect.
	/// </summary>
	public string mensaje;
	/// <summary>
	/// True while an attack coroutine runs. It blocks new player input in estadosPlayer, keeps the
	/// beam's drain loop alive and lets a delayed laser turn on. The cooldown routine and death
	/// clear it.
	/// </summary>
	public bool atacando;
	[HideInInspector]
	public MetodosCharacter metodo = new MetodosCharacter();
	/// <summary>
	/// NPC state for maquina_estados: standbye, asedio, moverse, moverToPoint, atacando, atacando2,
	/// huyendo, huyendo2 or muerte. Many routines check for muerte before they move the unit or
	/// re-enable its agent.
	/// </summary>
	public string estado = "standbye";
	public bool mirando = true;
	
	/// <summary>
	/// Holds a layer index: 10 for the player side and 11 otherwise. crearProyectil casts it to int
	/// for the spawned object's layer, and lanzamiento passes it on with each projectile.
	/// </summary>
	public float layerMaskPoder; 
	
	
	/// <summary>
	/// The heading the unit should turn to; mirarA and FixedUpdate ease transform.rotation toward
	/// it.
	/// </summary>
	public Quaternion rotacion;	
	
	protected Vector3 posicionHuida_;
	protected Vector3 posicionHuida_2;
	/// <summary>
	/// Toggled by huyendo_Funt so that a unit flees only on every second call. Because it starts
	/// true, the first call just returns the unit to standbye.
	/// </summary>
	protected bool huyendo = true;
	protected bool prooyectilCreado;
	protected string tipoAtaqueRand="basico";
	public string subEstado="asercar";
	/// <summary>
	/// Range of the attack that escogerAtaque picked. The asedio state uses it as the agent's
	/// stopping distance and as the distance that triggers the attack.
	/// </summary>
	protected float alcanceTemp;
	protected Ray ray; 
    protected RaycastHit selected;
	[HideInInspector]
	public NavMeshAgent nav;

	[HideInInspector]
	public int layerMask = -513;
	
	/// <summary>
	/// A timestamp in seconds, reset to 0 in Start and stamped by funcionStandbye and huyendo_Funt.
	/// cambiarAtaque measures a 5 s gap from it, and the flee states time out from it.
	/// </summary>
	protected float count = 3;
	protected string ataqueTipo;
	protected GameObject collider_;
	protected string mensaje_;
	
	public GameObject aura;
	public GameObject laser;
	
	protected bool ataqueBoton;
	protected bool habilidadBoton;
	
	protected Vector3 target_pos;
	protected bool nomirar;
	/// <summary>
	/// A copy of nav.enabled taken each FixedUpdate, false when there is no agent. The state
	/// machine reads it before touching the agent's destination.
	/// </summary>
	protected bool navegation;
	
	protected PropiedadesClase propiedadesClase = new PropiedadesClase();
	
	/// <summary>
	/// Set for the whole charge. While it is true, estados_function skips player input and mirarA
	/// and mirarPoint leave rotation alone; esperarDespuesUsarHabilidad clears it.
	/// </summary>
	protected bool bloquearControles;
	[HideInInspector]
	public bool muerte;
	
	protected bool teclado;
	public Transform distanciaPos;
	
	
	public int raza;
	protected bool inmune;
	/// <summary>
	/// Agent speed as an int. Awake truncates nav.speed into it, so 3.5 becomes 3. estadosPlayer
	/// lowers the agent to a quarter of this during a held attack and restores it afterwards.
	/// </summary>
	public int velocidad;

	public Transform rotacion_;
	
	public Transform vista;
	public Transform correccion;
	private Quaternion origRot;
	
	private Transform trans;	
	
	private  string subAnimacion = "walking";
	private string subAnimacion_ = "";
	
	private  float rotacionVelocidad;
	/// <summary>
	/// True when the current shot came from a held button rather than from auto-aim. It makes
	/// lanzamiento wait delay*2 (delay*7 for an Artillero) instead of delay.
	/// </summary>
	private bool ataquepreparado;
	private string estadoPlayer;
	/// <summary>
	/// Set when a ranged shot or an ability starts from player input. It lets movement continue
	/// during the attack and makes mirarObjectivo turn the model toward the target.
	/// </summary>
	private bool rotarColumnaAtack;
	
	public GameObject modelo;
	private Quaternion originalRotacion;
	
	/// <summary>
	/// magiaRepitiendo records whether the last input was the ability button. When it differs from
	/// actualMagia, the previous attack is reset through the cooldown routine before the new one
	/// starts.
	/// </summary>
	private bool magiaRepitiendo;
	private bool actualMagia;
	private bool animacionMana;
	private bool animacionMana_;
	
	/// <summary>
	/// Stops habilidad from launching a second salvo of missiles while one is still in its delay.
	/// </summary>
	private bool missiles;
	private  GameObject camara;
	private bool mirandoEnemigo;
	
	private float newDelay;
	/// <summary>
	/// presionandoataque is 0 after a ranged shot and 1 after the ability button, and
	/// presionandoataque_ holds the last value seen so a switch triggers a reset. The beam ends
	/// when presionandoataque no longer matches the value it started with.
	/// </summary>
	private int presionandoataque_;
	private int presionandoataque;
	
	/// <summary>
	/// Caches the NavMeshAgent and stores its speed as the unit's base speed, so tipoIA and
	/// estadosPlayer can restore it later.
	/// </summary>
	public virtual void Awake()
    {
    	 nav = GetComponent(typeof(NavMeshAgent)) as NavMeshAgent; 
    	if (nav != null)
        	velocidad = (int)nav.speed;
		
	}

	
    
     /// <summary>
     /// Sets up in this order: boss hook, model rest rotation, class properties, the joystick from
     /// the object tagged controles, the agent target, the tag and masks from IA, the first attack
     /// choice, and the health bar. barraVida must be assigned, because it is messaged here without
     /// a check.
     /// </summary>
     public virtual void Start()
    {
    	camara = GameObject.Find("Main Camera");
     	if (unidad == unidadClase.Boss)
			bossIA();
		
		if (modelo != null)
			originalRotacion = modelo.transform.localRotation;
		
		if(animacion == false)
			propiedadesClase.propiedadesUnidad(gameObject);
		
		GameObject objetoControles = GameObject.FindWithTag("controles");
		
		if(objetoControles!=null)
			joyLeft = (Joystick)objetoControles.GetComponent(typeof(Joystick));
		
		// With count at zero, the 5 s gate in cambiarAtaque opens as soon as game time passes 5 s.
		count = 0 ;
		
		nav = GetComponent(typeof(NavMeshAgent)) as NavMeshAgent;
		// nav is used here without a check, so the agent must exist when a target or rotacion_ is
		// set.
		if (objetivo != null) {
            nav.destination = objetivo.position;
		}
		
		if (rotacion_ != null)
			{
		
			rotacionVelocidad = nav.angularSpeed;
			origRot =  vista.transform.localRotation;	
		}
		
	
		// Tag, layer and hit masks come from IA here. escogerAtaque then sets alcanceTemp, which
		// the state machine needs before its first asedio step.
		ColocarPropiedadesIA();
		escogerAtaque();
		
		barraVida.SendMessage("PonerVida",new Vector2(vidaMax,vida),SendMessageOptions.DontRequireReceiver);
		
		// For units that are not NPCM: when either entry of areaPropiedades.posicionActual is 1
		// and pedirHabilidad3(1) is not N/A, damage becomes pedirDMGFiscio(raza) plus 30, so a
		// return of 15 gives 45, and raza 1 shows its aura. raza 2 shows its aura in every case.
		if (IA != control.NPCM)
		{
			// fiscio tipo 2
			if (areaPropiedades.posicionActual[1]==1 || areaPropiedades.posicionActual[0]==1)
				if (areaPropiedades.pedirHabilidad3(1)!="N/A" )
			{
				int m = areaPropiedades.pedirDMGFiscio(raza);
				damage = m + 30;
				
				if (raza == 1)
					aura.SetActive(true);
			}
		 	if (raza == 2)
				aura.SetActive(true);
		}
		
	}
    
    /// <summary>
    /// Adds health capped at vidaMax, so 90 plus 25 with a cap of 100 gives 100. The crystal sound
    /// plays only if the unit is still below the cap after healing. Unless
    /// areaPropiedades.recogerInstantaneo is set, the new value is saved per raza before the bar is
    /// refreshed.
    /// </summary>
    public virtual void curar(int cantidad)
   {
   		vida += cantidad;
   		if (vida > vidaMax)
			vida = vidaMax;
   	
	   		EfectosEspeciales.efectosE.crearEfecto(transform.position,transform, 4,true,efectoXF.curacion);
		
	    	if (vida < vidaMax)
				EfectosEspeciales.efectosE.crearSonido(efectoSoud.cristales,transform.position);
	   	
	   		if (!areaPropiedades.recogerInstantaneo)
	   			areaPropiedades.vidaPersonajes[raza] = vida;
		
   	 		actualizarVida();
   	}
   	
	public virtual IEnumerator activarLaser(bool activar)
	{
		if (laser != null)
		{
		// The laser turns on after 0.3 seconds, and only if the attack is still running by then.
		// Turning it off is immediate, whether or not the attack still runs.
		if (activar)
			yield return new WaitForSeconds(0.3f);
		
		if (atacando || !activar)
		{
			laser.SetActive(activar);
		
			// Each time the laser turns on, it is sent areaPropiedades.mejoras[raza] through
			// ponerDamg.
			if (activar)
				laser.SendMessage("ponerDamg",areaPropiedades.mejoras[raza]);
		}
		}
	}
	
   /// <summary>
   /// Returns the same count as Input.touchCount by counting the touches one at a time.
   /// </summary>
   public virtual int multipleTouch()
   {
   	
   	int touch = 0;
   	
   		for (int i = 0; i<Input.touchCount;i++)
   			touch++;
   			
    return touch;
   }   	
   	
    
	/// <summary>
	/// Keeps a channelled beam going, once per frame while atacando is true, draining 12 mana per
	/// second; with recoverMagia adding 6 per second at magiaMax 30, 30 mana lasts about 5 s. A
	/// player beam stops when presionandoataque no longer equals boton_, when button id is
	/// released, when button 0 is pressed or when mana drops below zero. An NPC beam keeps facing a
	/// living target inside alcanceLargo and otherwise hands over to the cooldown.
	/// </summary>
	public virtual IEnumerator levantarBoton(int id, int boton_)
	{
		int tiempo = (int)(Time.time + 3);
		float dist = 0;
		Vector3 relativePos;
		characters propiedades=null;

		while (atacando)
		{
			
			magia -= 12* Time.deltaTime;
			if (IA == control.player)
			{
				if (boton_ != presionandoataque)
				{
					atacando = false;

					mensaje = "Standbye";
					StartCoroutine(activarLaser(false));
				}
				else
				{
					if (objetivo != null)
					{
						if (objetivo != null)
						dist = Vector3.Distance(objetivo.position,transform.position);
				
						if (!(dist >=alcanceLargo))
					{

						
							relativePos = objetivo.position - transform.position;
							mirando = true;
							if (relativePos != Vector3.zero)
								rotacion = Quaternion.LookRotation(relativePos);
					}		
						
					}

					// Mana below zero is clamped back to 0, so regeneration starts from zero.
					if (controles.botones[id] == false || controles.botones[0] == true || !(magia >= 0 ))
				{
					if (!(magia >= 0 ))
									magia = 0; 
					
					mensaje = "Standbye";
					StartCoroutine(activarLaser(false));
					atacando = false;
					
					}
				}
						
			}
			
			if (IA != control.player)
			{
				if (objetivo != null && !(magia <= 0 ) )
				{

					// The target must carry a characters component, because its vida is read
					// without a check.
					propiedades = (characters)objetivo.GetComponent(typeof(characters));
					dist = Vector3.Distance(objetivo.position,transform.position);
					
					if (propiedades.vida > 0 && !(dist >=alcanceLargo))
					{

						relativePos = objetivo.position - transform.position;
							mirando = true;
							if (relativePos != Vector3.zero)
								rotacion = Quaternion.LookRotation(relativePos);
					}
					else
					{
						mirando = false;
						if (!(magia >= 0 ))
									magia = 0; 
						StartCoroutine(esperarDespuesUsarHabilidad(0));	
					}
				}		
				else
				{
					if (!(magia >= 0 ))
									magia = 0; 
					StartCoroutine(esperarDespuesUsarHabilidad(0));	
				}
				
			}
			
			
				// WaitForSeconds(0) resumes on a later frame, so the loop runs about once per
				// frame instead of blocking.
				yield return new WaitForSeconds(0);
		}
		
		
		
	}
	
	/// <summary>
	/// Fires one projectile from every posicionDisparo after a wind-up, then ends with a cooldown
	/// of delay in both branches. When gastarMana is set, it needs at least 10 mana and spends 10
	/// after firing; with less, nothing fires. The parameter and the local velocidad hide the
	/// fields of the same names.
	/// </summary>
	public virtual IEnumerator lanzamiento(GameObject proyectil,float dmag, bool gastarMana)
	{
	
		int velocidad = 0;
		
		bool activar = true;
		
		if (gastarMana && !(magia >= 10 ))
			activar = false;

			if (vida > 0 && activar != false)
			{
				// Set to 1 while a shot is being made and 0 otherwise. It is sent to
				// cambiarVelocidad below only when animacionMana has changed since the last call.
				velocidad = 1;
	
				animacionMana = true;
				BroadcastMessage("encender",0.7f,SendMessageOptions.DontRequireReceiver);
		 	
					if (IA == control.player)
					{
						// Wind-up: an auto-aimed player shot waits delay, a held one waits delay*2
						// (delay*7 for an Artillero), and an NPC waits delay*2 while showing
						// AtackSimple.
						if (!ataquepreparado)
						yield return new WaitForSeconds(delay);	
					
						else if (unidad == unidadClase.Artillero)
						yield return new WaitForSeconds(delay*7);
						else
						yield return new WaitForSeconds(delay*2);
					
						
					}
					else
					{
						mensaje = "AtackSimple";
						yield return new WaitForSeconds(delay*2);	
					}
					int i = 0;
					while (i<posicionDisparo.Length)
					{
						Vector3 posicion = posicionDisparo[i].position;
						
						Transform trans_ = posicionDisparo[i].transform;
					
						Quaternion rotat_ = transform.rotation;
				
						// With vista set, projectiles take posicionAtaque's rotation, so
						// posicionAtaque must then be assigned; without vista they use the unit's
						// rotation.
						if (vista != null)
							rotat_ = posicionAtaque.rotation;
					
						// vida is checked again because the unit may have died during the wind-up.
						if (vida > 0)
							EfectosEspeciales.efectosE.crearProyectil(proyectil,rotat_,posicion,trans_,(int)dmag,
							layerMaskPoder,efectoDist);
						
						i++;
					}
					
					
					if (gastarMana)
						magia -= 10;
					
			}
			else
				animacionMana = false;
				
				if (IA == control.player)
					if (modelo != null)
						{
							if (animacionMana != animacionMana_)
							{
							BroadcastMessage("cambiarVelocidad",(float)velocidad,SendMessageOptions.DontRequireReceiver);					
							animacionMana_ = animacionMana;							
							}
						}
		

		 StartCoroutine(esperarDespuesUsarHabilidad(delay));			
	}
	
	/// <summary>
	/// Charge: for up to 2 s the unit slides toward where the target stood at the start, with the
	/// agent off and controls locked. The first time metodo.distanciaCorriendo succeeds within
	/// distancia*3, it deals damage*3 (20 becomes 60), shortens the run to 0.8 s and, after 0.5 s,
	/// slides back toward its start. It stops early if it gets within 0.4 of the target's starting
	/// point without a hit, if the target is gone, or if the unit dies.
	/// </summary>
	public virtual IEnumerator moverAObjetivo()
	{
		float tiempo = Time.time + 2;
		Vector3 objeti_ = objetivo.position;
		int atack = 0;
		float regresoTime=0;
		
		Vector3 pos1 = transform.position;

		
		EfectosEspeciales.efectosE.crearEfecto(manos[0].position, manos[0], 2,true,rastro);
		EfectosEspeciales.efectosE.crearEfecto(manos[1].position, manos[1], 2,true,rastro);
		
		if (nav)
			nav.enabled = false;
		
		bloquearControles = true;
		
		while (Time.time < tiempo)
		{
		
		if (estado != "muerte")
		{
			if (atack == 0)
			{
			// A Slerp by 4*deltaTime covers a fraction of the remaining gap each frame, so the
			// approach slows as it closes in.
			transform.position = Vector3.Slerp(transform.position,objeti_ ,4* Time.deltaTime );
			transform.LookAt(objeti_);
			float distanss = Vector3.Distance(transform.position,objeti_);
			if (objetivo != null)
			{
				if (metodo.distanciaCorriendo(transform,distancia * 3,layerMask,objetivo))
				{
					crearEfectoGolpe(0,manos[0].position,false);
					if (objetivo != null)
					objetivo.SendMessage("HacerDamage",new Vector2(damage * 3,0),SendMessageOptions.DontRequireReceiver);
					if (objetivo != null)
					EfectosEspeciales.efectosE.crearSonido(golpeMeleSound,transform.position);
					
					regresoTime = Time.time + 0.5f;
					
					mensaje = "Atack3";
					tiempo = Time.time + 0.8f;
					atack = 1;
				}
				else
				if (distanss < 0.4f)
				tiempo = 0;
			}
			else
			tiempo = 0;
			
			
			}
			
			if (atack == 1)
				if (!(Time.time <= regresoTime))
			{
			
				mensaje = "Atack3";
										
							transform.position = Vector3.Slerp(transform.position,pos1 ,3* Time.deltaTime );
				
			}
		}
		else
		tiempo = 0;
			yield return new WaitForSeconds(0);
		}
		
		
		// Skipped after death, so the agent is not re-enabled on a dead unit.
		if (estado != "muerte")
		{
		mensaje = "Standbye";
		bloquearControles = false;
		if (nav)
			nav.enabled = true;
		
		nav.destination = transform.position;
		StartCoroutine(esperarDespuesUsarHabilidad(0));
		}
	}
	
	/// <summary>
	/// Sets the controller and the health bar's visibility. The bar is hidden only for an NPCM unit
	/// that is not a Boss, lacks mostrarBarraVida and does not meet the visionFelinaActiva
	/// condition; every other unit shows it. The agent speed is also reset to velocidad.
	/// </summary>
	public virtual void tipoIA(control _IA)
	{
		
		IA = _IA;
		
		bool vision_;
		vision_ = false;
		
		if (areaPropiedades.posicionActual[1]==2 || areaPropiedades.posicionActual[0]==2)
			if (areaPropiedades.visionFelinaActiva == true)
				 vision_ = true;
		
		if (vision_ || unidad == unidadClase.Boss || mostrarBarraVida)
			barraVida.SetActive(true);
		else 
		if (IA != control.NPCM)
			barraVida.SetActive(true);
		else
			barraVida.SetActive(false);
		
		if (nav != null)
			nav.speed = velocidad;
	}
	
	/// <summary>
	/// Replaces the target and fetches the agent again; only a player unit has its agent switched
	/// on here.
	/// </summary>
	public virtual void ColocarObjetivo(Transform _objetivo)
	{
		objetivo = _objetivo;
		nav = GetComponent(typeof(NavMeshAgent)) as NavMeshAgent;
		
		if (IA == control.player)
			nav.enabled = true;
	
	}
	
	/// <summary>
	/// Player and NPC units get the jugador tag on layer 8 and aim at everything but layer 8. Any
	/// other controller gets the enemigo tag on layer 9 and skips layer 9. layerMaskPoder follows
	/// as 10 or 11 for their projectiles.
	/// </summary>
	public virtual void ColocarPropiedadesIA()
	{
		if(IA == control.player)
		{
			layerMask = -257;
			gameObject.tag = "jugador";
			gameObject.layer = 8;
			layerMaskPoder = 10;
		}
		else 
		if(IA == control.NPC)
		{
			gameObject.tag = "jugador";
			gameObject.layer = 8;
			layerMask = -257;
			layerMaskPoder = 10;
		}
		else
		{
			gameObject.tag = "enemigo";
			gameObject.layer = 9;
			layerMask = -513;
			layerMaskPoder = 11;
		}
		
	}
	
	/// <summary>
	/// Rolls Random.Range(0,3), an int from 0 to 2, so a unit with an ability keeps its basic
	/// attack one time in three and goes for the ability otherwise. A roll of 0 with under 10 mana
	/// is turned into 1, which also leads to the ability. Without abilities, only alcanceTemp is
	/// set from tipo, and tipoAtaqueRand keeps its value.
	/// </summary>
	public virtual void escogerAtaque()
	{
		
		if (habilidad1[0] != unidadHabilidades.Nulo)
		{
			int random_ = Random.Range(0,3);
			
			if (random_ == 0 && !(magia >= 10 ))
				random_ = 1;
			
			if (random_ == 0)
			{
				tipoAtaqueRand = "basico";
				if (tipo == tipoUnidad.alcance)
					alcanceTemp = alcanceLargo;
				if (tipo == tipoUnidad.corta)
					alcanceTemp = alcanceCorto;
				if (tipo == tipoUnidad.alcanceEstatico)
					alcanceTemp = alcanceLargo;
			}
			else
			{
				tipoAtaqueRand = "habilidad";
				// Abilities are always started from long range.
				alcanceTemp = alcanceLargo;
			}
		}
		else
		{	
			if (tipo == tipoUnidad.alcance)
					alcanceTemp = alcanceLargo;
			if (tipo == tipoUnidad.corta)
					alcanceTemp = alcanceCorto;
			if (tipo == tipoUnidad.alcanceEstatico)
					alcanceTemp = alcanceLargo;
		}
			
		}
		
		/// <summary>
		/// Starts the attack that escogerAtaque last chose: the ability, a ranged shot for alcance
		/// or alcanceEstatico units, or melee otherwise. It resets alcanceTemp to match.
		/// </summary>
		public virtual void esperandoParaAtacar()
		{
			
			
		if (habilidad1[0] != unidadHabilidades.Nulo)
		{

			if (tipoAtaqueRand == "habilidad")
		{
			alcanceTemp = alcanceLargo;
			habilidadEspecial();
		}
		else
		if (tipo == tipoUnidad.alcance || tipo == tipoUnidad.alcanceEstatico)
		{
			alcanceTemp = alcanceLargo;
			alcanceDisparoNPC();
		}
		
		else
		{
			alcanceTemp = alcanceCorto;
			StartCoroutine(atacandoCortaDistancia());
		}
		}
		else
		{
			if (tipo == tipoUnidad.alcance || tipo == tipoUnidad.alcanceEstatico)
		{
			alcanceTemp = alcanceLargo;
			alcanceDisparoNPC();
		}
		
		else
		{
			alcanceTemp = alcanceCorto;
			StartCoroutine(atacandoCortaDistancia());
		}
		}
	}
	
	
	/// <summary>
	/// Turns to the target and casts ability slot 0. When a second slot that is not Nulo exists,
	/// slot 1 is used with even odds, since Random.Range(0,2) returns 0 or 1.
	/// </summary>
	public virtual void habilidadEspecial()
	{
		
		metodo.mirandoObjetivoNPC(gameObject);
		

		int id = 0;
		if (habilidad1.Length > 1)
			if (habilidad1[1] != unidadHabilidades.Nulo)
				id = Random.Range(0,2);
		
		StartCoroutine(habilidad(id));
		
	}
	
	
	/// <summary>
	/// NPC basic ranged attack: faces the target through metodo, then fires the basic projectile at
	/// damage without spending mana.
	/// </summary>
	public virtual void alcanceDisparoNPC()
	{
		metodo.mirandoObjetivoNPC(gameObject);
	
		StartCoroutine(lanzamiento(proyectil,damage,false));
	}
	
	
	/// <summary>
	/// NPC melee sequence. With delay 3, a single swing takes 0.5 s of standbye, then Atack1 with
	/// the hit at 0.2 s, 0.3 s more, and 1.5 s of delay/2: 2.5 s in all. Double weapons strike with
	/// each hand 0.2 s apart. It ends by choosing the next attack, clearing atacando and returning
	/// to standbye, from which huyendo_Funt may start a flee.
	/// </summary>
	public virtual IEnumerator atacandoCortaDistancia()
	{
		
		atacando = true;
		if (objetivo != null)
			if (estado != "muerte")
		{
	
			Vector3 relativePos = objetivo.position - transform.position;
		
		if (relativePos != Vector3.zero)
			rotacion = Quaternion.LookRotation(relativePos);
		}
		
		mensaje = "Standbye";
		
		yield return new WaitForSeconds(0.5f);
		
		if (dobleArmaMele)
		{
			
			mensaje = "Atack1";
			yield return new WaitForSeconds(0.2f);
		
			// The target may have been destroyed during the wait, so each hit checks it again.
			if (objetivo != null)
			atacandoCortaDistanciaLaser(0);
		
			yield return new WaitForSeconds(0.2f);
			if (objetivo != null)
			atacandoCortaDistanciaLaser(1);
		
			yield return new WaitForSeconds(0.1f);
			mensaje = "Standbye";
		}
		else
		{
		mensaje = "Atack1";
			yield return new WaitForSeconds(0.2f);
		
			if (objetivo != null)
			atacandoCortaDistanciaLaser(0);
		
		yield return new WaitForSeconds(0.3f);
		
		mensaje = "Standbye2";
		}
		yield return new WaitForSeconds(delay/2);
		escogerAtaque();
		atacando = false;
		estado = "standbye";
		huyendo_Funt();
	}
	
	/// <summary>
	/// The broadcast reaches this object and its children, so any child with a PonerVida handler
	/// updates too.
	/// </summary>
	public virtual void actualizarVida()
	{
		
		gameObject.BroadcastMessage("PonerVida",new Vector2(vidaMax,vida),SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// _damage.x is the amount and _damage.y selects the hit effect, where 0 shows blood. Mineral
	/// units always lose 10 per hit. The result is truncated to int, so 50 minus 12.7 leaves 37.
	/// Hits are ignored once muerte or inmune is set.
	/// </summary>
	public virtual IEnumerator HacerDamage(Vector2 _damage)
	{
		if (!muerte && !inmune)
		{
			if (unidad == unidadClase.Mineral)
				_damage.x = 10;
			vida = (int)(vida - _damage.x);	
			// Only a strictly negative result stops the laser and the attack here; a result of
			// exactly 0 reaches the death branch below, which turns the laser off too.
			if (vida < 0 )
			{
				StartCoroutine(activarLaser(false));
				atacando = false;
				vida = 0;
			}
			
			actualizarVida();
		
			Vector3 posicion;
			if (vida <= 0 )
			{
				if (laser != null)
					laser.SetActive(false);
				
				// Deaths of units that are not the player: state muerte, the agent is halted,
				// disabled and destroyed, and the collider is turned off. A Mineral reports
				// conteoSumarMineral and is destroyed at once, a construccion detaches and is
				// destroyed after 3 s, and any other unit is destroyed after 3 s.
				if (IA != control.player)
				{
				if (WorldPosicion != null)
					WorldPosicion.parent = null;
		 
					mensaje = "muerte";
					estado = "muerte";
				
				
				
					
					if (nav != null)
					if (nav.enabled == true)
						nav.destination = transform.position;
					
				
					collider.enabled = false;
			 	 
			 	 
					if (nav != null)
						nav.enabled = false;
					
					Vector3 posi_ = new Vector3();
					posi_ = transform.position;
					posi_.y = posi_.y + 0.5f;
					
					if (IA == control.NPCM)
						EfectosEspeciales.efectosE.crearEfecto(posi_,transform,3,false,muerteEfecto);
					
					if (nav != null)
						Destroy(nav);
				
					if (unidad == unidadClase.Mineral)
				{
					SendMessageUpwards("conteoSumarMineral",SendMessageOptions.DontRequireReceiver);
					Destroy(gameObject);
				}
					else
				if (unidad == unidadClase.construccion)
				{
					SendMessageUpwards("sumartunelDestruido",identificador,SendMessageOptions.DontRequireReceiver);
					
					transform.parent = null;
					muerte = true;
					mensaje = "muerte";
					Destroy(gameObject,3);
				}
					else
				{
					// Counted once: only an NPCM unit not yet marked muerte sends bossEliminado
					// (when boss is set) and conteoSumarMuertes.
					if (IA == control.NPCM)
					if (!muerte)
					{
						if (boss)
							SendMessageUpwards("bossEliminado",SendMessageOptions.DontRequireReceiver);
					
					
					SendMessageUpwards("conteoSumarMuertes",identificador,SendMessageOptions.DontRequireReceiver);
				}
					muerte = true;
					Destroy(gameObject,3);
				}
				}
				else
				{
					if (WorldPosicion != null)
							WorldPosicion.parent = null;
					
					nav.enabled = false;
			 	 	collider.enabled = false;
					
				}
				
				
			}
			else
			{
				posicion = transform.position;
				posicion.y = manos[0].position.y;
				
				// Blood shows for hits with a y of 0 and for every hit on a Mineral.
				if (_damage.y == 0 || unidad == unidadClase.Mineral)
					EfectosEspeciales.efectosE.crearEfecto(posicion,transform, 3,true,sangre);
					
			}
			
			// NPCM units report every hit with their id and remaining health. Other units save
			// their health per raza. On death they either send muertePlayer (a player with
			// recogerInstantaneo) or count the death and hide the object after 2.2 s.
			if (IA == control.NPCM)
			{
				SendMessageUpwards("muerteEnemigo",new Vector2(identificador,vida),SendMessageOptions.DontRequireReceiver);
				if (vida <= 0)
					if (unidad != unidadClase.Mineral && unidad != unidadClase.Boss)
				{
					
					posicion = transform.position;
					posicion.y = manos[0].position.y;
				
					EfectosEspeciales.efectosE.crearEfecto(posicion,transform, 3,true,mineralMuerte[Random.Range(0,mineralMuerte.Length)]);
				}	
				
			}
			else
			{
				
				if (vida <= 0)
					vida = 0;
				
				if (!areaPropiedades.recogerInstantaneo)
					areaPropiedades.vidaPersonajes[raza] = vida;
				
				if (vida <= 0)
				{
				
					if (WorldPosicion != null)
						WorldPosicion.SendMessage("desaparecer",SendMessageOptions.DontRequireReceiver);
				
				
					if (IA == control.player && areaPropiedades.recogerInstantaneo)
						SendMessageUpwards("muertePlayer",SendMessageOptions.DontRequireReceiver);
					else
					{
						SendMessageUpwards("conteoSumarMuertesPlayer",SendMessageOptions.DontRequireReceiver);
						
						areaPropiedades.grabarMuertePlayer(raza);
						
						yield return new WaitForSeconds(2);
						EfectosEspeciales.efectosE.crearEfecto(transform.position,transform, 3,false,muerteEfecto);
						yield return new WaitForSeconds(0.2f);
						gameObject.SetActive(false);
					}
				}
				
				
			}
		}

		
	}
	
	/// <summary>
	/// Melee hit with hand numero. A ray starts at the unit's position, lifted to
	/// posicionDisparo[0]'s height, runs along its forward direction for alcanceCorto and hits only
	/// layers in layerMask. The first collider hit receives HacerDamage with damage, and the swing
	/// effect appears whether or not anything was hit.
	/// </summary>
	public virtual void atacandoCortaDistanciaLaser(int numero)
	{
		
		if (vida > 0)
		{
		
		EfectosEspeciales.efectosE.crearEfecto(manos[numero].position, manos[numero],1,true,rastro);
		Vector3 fwd = transform.position;	
		fwd.y = posicionDisparo[0].position.y;
		
		Vector3 forward = posicionDisparo[0].TransformDirection(Vector3.forward);
        if (Physics.Raycast(fwd,forward, out selected, alcanceCorto,layerMask))
		{
			selected.collider.gameObject.SendMessage("HacerDamage",new Vector2(damage,0),SendMessageOptions.DontRequireReceiver);
			
			EfectosEspeciales.efectosE.crearSonido(golpeMeleSound,transform.position);
			
			crearEfectoGolpe(numero, posicionAtaque.position, false);
		}
		else
		crearEfectoGolpe(numero, posicionAtaque.position, false);
									
		// The scaling changes only the debug line, which is drawn at 1.5 times the reach in the
		// editor's scene view.
		forward *= alcanceCorto * 1.5f;
                Debug.DrawRay(fwd,forward, Color.green);
		}
	}
	
	/// <summary>
	/// Spawns one projectile per posicionDisparo on this unit's projectile layer, passes
	/// damageMagic through ponerDamage, shows the ranged effect and destroys each projectile after
	/// 1 s. objetivo is read here, so it must be set.
	/// </summary>
	public virtual void crearProyectil()
	{
		if (vida > 0)
		{
		int i = 0;
		while (i<posicionDisparo.Length)
		{
		
			Vector3 dir = objetivo.position;
			dir.y = dir.y + 1;
			
			GameObject obj = (GameObject)Instantiate(proyectil,posicionDisparo[i].position,transform.rotation);
			obj.layer = (int)layerMaskPoder;
			obj.SendMessage("ponerDamage",damageMagic);
			crearEfectoGolpe(100,posicionDisparo[i].position, true);
			
			Destroy(obj,1);
		
			i++;
		}
		}
	}
	
	
	/// <summary>
	/// Cooldown shared by the attacks. It turns the laser off, waits time, shows Standbye2, unlocks
	/// controls and clears atacando, then waits delay more. An NPC then rolls its next attack;
	/// every unit returns to standbye, after which an NPC may flee. With time 0 and delay 3,
	/// atacando clears on the next frame and the state resets about 3 s later.
	/// </summary>
	public virtual IEnumerator esperarDespuesUsarHabilidad(float time)
	{
		
		StartCoroutine(activarLaser(false));		
		
		yield return new WaitForSeconds(time);
		
		mensaje = "Standbye2";
		bloquearControles = false;
		atacando = false;
		yield return new WaitForSeconds(delay);
		
		
		if (IA != control.player)
		{
			
			StartCoroutine(activarLaser(false));
			
			escogerAtaque();
		}
		
		
		mensaje = "Standbye";
		estado = "standbye";
		
		if (IA != control.player)
			huyendo_Funt();
	}
	
	
	/// <summary>
	/// Only 100 (ranged) and 0 and 1 (melee hands) produce an effect, and each passes
	/// posicionDisparo[0] as its transform.
	/// </summary>
	public virtual void crearEfectoGolpe(int numero, Vector3 posicionnn, bool aderido)
	{
		
		if (numero == 100)
			EfectosEspeciales.efectosE.crearEfecto(posicionnn,posicionDisparo[0], 0.5f,aderido,efectoDist);
		if (numero == 0)
			EfectosEspeciales.efectosE.crearEfecto(posicionnn,posicionDisparo[0], 0.5f,aderido,efectoMele1);
		if (numero == 1)
			EfectosEspeciales.efectosE.crearEfecto(posicionnn,posicionDisparo[0], 0.5f,aderido,efectoMele2);
											
	}
	
	/// <summary>
	/// Aims from the keyboard or the joystick through metodo. A returned zero vector means no
	/// direction and turns mirando off. rotacion is only the goal, and mirarA applies it.
	/// </summary>
	public virtual void mirarPoint()
	{
		if (!bloquearControles)
		{
			Vector3 objetivo_1;
			
			objetivo_1 = new Vector3();
			
			if (teclado)
				objetivo_1	=  metodo.controlTeclado(transform,distancia);
			else
				objetivo_1	=  metodo.controlPref(joyLeft, transform,distancia,atacando);
			
			Vector3 relativePos = objetivo_1 - transform.position;
						
			if (objetivo_1.x == 0 && objetivo_1.y == 0 && objetivo_1.z == 0)
					mirando = false;
				
				if (relativePos != Vector3.zero)
					rotacion = Quaternion.LookRotation(relativePos);
		}		
			
	}
	
	
	/// <summary>
	/// Player melee. It faces a living target within rangoVision; in keyboard mode it faces the
	/// mouse point when ctrl is held, then metodo.objetivo, then the mouse point. Otherwise it
	/// falls back to mirarPoint. A single swing hits at 0.4 s and recovers 0.5 s for a Mago or 1.3
	/// s otherwise; double weapons hit at 0.2 and 0.4 s and recover 0.2 s plus delay/2.
	/// </summary>
	public virtual IEnumerator atacackPlayer()
	{
		
		Vector3 objetivo_;
		objetivo_ = new Vector3();
		
		atacando = true;
		
				objetivo_	=  metodo.controlPref(joyLeft, transform,distancia,atacando);
			
		
		
		if (objetivo != null)
		{
			float dist = Vector3.Distance(objetivo.position,transform.position);
			
			characters propiedadesObj = (characters)objetivo.GetComponent(typeof(characters));
			
			if (propiedadesObj.vida > 0 && !(dist >= rangoVision))
				if (estado != "muerte")
			{
					Vector3 relativePos;
					relativePos = new Vector3();
				if (joyLeft.teclado)
				{
					if (joyLeft.ctrl)
					relativePos = posMouse() - transform.position;
					else
					if (metodo.objetivo != null)
					relativePos = metodo.objetivo.transform.position - transform.position;
					else
					relativePos = posMouse() - transform.position;
				}
				else
					relativePos = objetivo.position - transform.position;
			
			mirando = true;
			
			rotacion = Quaternion.LookRotation(relativePos);
			}
			else
			mirarPoint();
		}
		else
			mirarPoint();
	
		
		if (dobleArmaMele)
		{
			
			
			mensaje = "Atack1";
			yield return new WaitForSeconds(0.2f);
		
			atacandoCortaDistanciaLaser(0);
		
			yield return new WaitForSeconds(0.2f);
			
			atacandoCortaDistanciaLaser(1);
			
			yield return new WaitForSeconds(0.2f);
			mensaje = "Standbye";
			
			yield return new WaitForSeconds(delay/2);
		}
		else
		{
			mensaje = "Atack1";
			
			yield return new WaitForSeconds(0.4f);
		
			atacandoCortaDistanciaLaser(0);

			yield return new WaitForSeconds(0.3f);
		
			mensaje = "Standbye2";
		
			if (unidad == unidadClase.Mago)
				yield return new WaitForSeconds(0.2f);
		
			else
			yield return new WaitForSeconds(1);
		}
		
			atacando = false;
	
	}
	
	
	/// <summary>
	/// Idle step of the state machine. The agent is woken unless the unit is dead, and halted. A
	/// target tagged jugador or enemigo starts asedio with a fresh attack choice and alcanceTemp as
	/// stopping distance; any other target is walked onto in moverse. When the target is this unit,
	/// only count changes.
	/// </summary>
	public virtual void funcionStandbye()
	{
		
		mensaje = "Standbye";
		
		
		if (estado != "muerte")
			if (nav)	
				nav.enabled = true;
		
		if (navegation)
			nav.destination = transform.position;
		
		if (objetivo != null)
		{
			if (objetivo != transform)
		if (objetivo.tag == "jugador" || objetivo.tag == "enemigo")
		{
			escogerAtaque();
			if (nav)	
				nav.stoppingDistance = alcanceTemp;
			estado = "asedio";
		}
		
		else
		{
			nav.destination = objetivo.position;
			nav.stoppingDistance = 0;
			estado = "moverse";
		}
			count = Time.time;
		}
	}
	
	
	/// <summary>
	/// Does anything only when huye is set, since the else belongs to the inner if. Calls then
	/// alternate. One returns to standbye. The next picks two flee points from
	/// inteligeniaNPC.posHuidas, points the agent at posicionHuida_2, stamps count and enters
	/// huyendo, which steers to posicionHuida_ from its next step.
	/// </summary>
	public virtual void huyendo_Funt()
	{
		
		if (huye == true)
		if (huyendo == true)
		{
			huyendo = false;
			estado = "standbye";
		}
		else
		{
			
			float X_ = Random.Range(-80,80);
			float Z_ = Random.Range(-80,80);
			
			if (!animacion)
				posicionHuida_2 = inteligeniaNPC.posHuidas[Random.Range(0,inteligeniaNPC.posHuidas.Length)].position;
		
				if (nav)
					if (nav == true)
					if (estado != "muerte")
						nav.destination = posicionHuida_2;
			
			
				X_ = Random.Range(-40,40);
				Z_ = Random.Range(-40,40);
			
				if (!animacion)
					posicionHuida_ = inteligeniaNPC.posHuidas[Random.Range(0,inteligeniaNPC.posHuidas.Length)].position;
			
				count = Time.time;
				huyendo = true;
				estado = "huyendo";
			
			
		}
		
		
		
	}
	
	/// <summary>
	/// Rolls the attack again at most once per 5 s after count, and only for units with an ability.
	/// With count at 10, the next roll can happen once the time passes 15.
	/// </summary>
	public virtual void cambiarAtaque()
	{
		
		if (Time.time <= count + 5)
			return;
		
		
		 if (habilidad1[0] != unidadHabilidades.Nulo)
		{
			escogerAtaque();	
				
			count = Time.time;
		}

	}
	
	/// <summary>
	/// Player ranged shot: faces the aim that metodo picks from the joystick, then fires the basic
	/// projectile without spending mana.
	/// </summary>
	public virtual void alcanceDisparo()
	{
		
		metodo.mirandoObjetivo(gameObject,joyLeft);

		
		StartCoroutine(lanzamiento(proyectil,damage,false));
	}
	
	/// <summary>
	/// One step of the NPC state machine, run from the alerta sub-state. distanciaOk comes from
	/// metodo.comprobarDistancias with rangoVision and modoStandbye and controls when the unit
	/// leaves standbye. Attacks run as coroutines started from atacando, and the machine stays in
	/// atacando2 until the cooldown routine sets estado back to standbye.
	/// </summary>
	public virtual void maquina_estados()
	{
		
		bool distanciaOk = metodo.comprobarDistancias(transform.position,objetivo,rangoVision, modoStandbye);
		
		
		switch(estado)
		{
			
			
			
			case "standbye":
				
			if (laser != null)
				laser.SetActive(false);
			
			if(distanciaOk)
				funcionStandbye();	
			else
			{
				mensaje = "Standbye";
				
				if (nav)
					nav.enabled = false;
			}
					
			 break;
			
			// Chases the target with alcanceTemp as stopping distance. It attacks once
			// metodo.distanciaCorriendo succeeds within alcanceCorto or the distance is under
			// alcanceTemp, so with alcanceTemp 20 a target 18 away triggers it. Without an active
			// agent or a target it drops to standbye, and a dist2 of 100 fails the distance test
			// for any alcanceTemp up to 100.
			case "asedio":
			
			float dist2 = 0;
			
			if (laser != null)
				laser.SetActive(false);
			if (navegation && objetivo != null)
				{
					nav.destination = objetivo.position;
					
					nav.stoppingDistance = alcanceTemp;
						
					dist2 = Vector3.Distance(objetivo.position,transform.position);
				}
				else
				{
					dist2 = 100;
					atacando = false;
					estado = "standbye";

				}
			
			
			if(metodo.distanciaCorriendo(transform,alcanceCorto,layerMask,objetivo) || !(dist2 >= alcanceTemp))
			{
				if (nav)
					nav.destination = transform.position;
				
				estado = "atacando";
			}
			
			
			mensaje = "Run";
			
			
			// May swap the chosen attack, and with it alcanceTemp, while the unit is still closing
			// in.
			cambiarAtaque();
			
			break;
			
			
			
			case "moverse":
			mensaje = "Run";
			
			if (nav.desiredVelocity == Vector3.zero)
				estado = "standbye";
			 break;	
			
			
			
			// Ends once the unit is within 1 unit of the agent's destination.
			case "moverToPoint":
			mensaje = "Run";
			
			float dist1 = Vector3.Distance (nav.destination,transform.position);
			
			
			if (!(dist1 >= 1 ))
				estado = "standbye";
			
			 break;	
			
			
			// Moves on to atacando2 before starting the attack, so esperandoParaAtacar runs once
			// per engagement; objetivo must still be set here.
			case "atacando":

			estado = "atacando2";
			
			Vector3 relativePos = objetivo.position - transform.position;
						
			mirando = true;
				if (relativePos != Vector3.zero)
				rotacion = Quaternion.LookRotation(relativePos);
				
			
			esperandoParaAtacar();
			
			 break;
			
			
			case "atacando2":
			
			
			// Holds here while the attack coroutine runs, easing the model to its rest rotation
			// and the body toward rotacion.
			if (modelo != null)
			 modelo.transform.localRotation = Quaternion.Slerp(modelo.transform.localRotation, originalRotacion , Time.deltaTime * 10);
			 
			 mirarA();
			 break;
			 	
			
			// Leaves for huyendo2 within 4 units of posicionHuida_ or 2 s after the flee began.
			case "huyendo":
			
			mensaje = "Run";
			
			if (navegation)
				nav.stoppingDistance = 0;
			
			if (navegation)
			nav.destination = posicionHuida_;
			
			float dist = Vector3.Distance (posicionHuida_,transform.position);
			
			if (dist < 4 || !(Time.time <= count+2) )
				estado = "huyendo2";
			break;
			
			
			case "huyendo2":
			mensaje = "Run";
			if (navegation)
			nav.destination = posicionHuida_2;
			
			// This leg measures distance from posicionHuida_ and times out 1 s after count, which
			// still holds the flee start. Arriving here by the 2 s timeout therefore ends the leg
			// on the next step.
			float dist_ = Vector3.Distance (posicionHuida_,transform.position);
			
			if (dist_ < 4 || !(Time.time <= count+1) )
				estado = "standbye";
			break;
			
			case "muerte":
				nav.enabled = false;
			 break;
			
			}
	}
	
	 /// <summary>
	 /// A factor of Time.deltaTime*10 closes 0.2 of the remaining angle per call at a 0.02 s step.
	 /// </summary>
	 public virtual void mirarA()
    {
    	if (!bloquearControles)
			if (mirando == true)
				transform.rotation = Quaternion.Slerp(transform.rotation, rotacion, Time.deltaTime * 10);
    }
    
	/// <summary>
	/// Reads the two on-screen buttons and starts the matching player attack. teclado_ true forces
	/// the attack as if button 0 were held and leaves ataquepreparado false, which gives the short
	/// wind-up. Switching between the attack and ability buttons first runs the cooldown routine to
	/// cancel the running attack. Ranged units shoot, others swing, and the ability button casts
	/// slot 0.
	/// </summary>
	public virtual void presionandoBotones(bool teclado_)
	{
		rotarColumnaAtack = false;
		ataqueBoton = false;
		habilidadBoton = false;
		ataquepreparado = false;
		
		if (teclado == false)
		{
			ataqueBoton = controles.botones[0];
			habilidadBoton = controles.botones[1];
		}
		
		if (teclado_)
			ataqueBoton = true;
		
		else
			ataqueBoton = controles.botones[0];
			
				
		// presionandoataque is set further down, so a switch is noticed on the next call.
		if (presionandoataque != presionandoataque_)
		{
			StartCoroutine(esperarDespuesUsarHabilidad(0));
			
			presionandoataque_ = presionandoataque;
		}
		
		
		if (ataqueBoton)
		{
			magiaRepitiendo = false;
			if (magiaRepitiendo != actualMagia)
			{
				StartCoroutine(esperarDespuesUsarHabilidad(0));
				actualMagia = magiaRepitiendo;
			}
			
			
			
			if (tipo == tipoUnidad.alcance || tipo == tipoUnidad.alcanceEstatico)
			{
				presionandoataque = 0;
				alcanceDisparo();
				rotarColumnaAtack = true;
				
			}
			
		

			else
			StartCoroutine(atacackPlayer());
			
			if (teclado_)
				ataquepreparado = false;
			else
				ataquepreparado = true;
		}
		
	
		else if (habilidadBoton)
		{
			presionandoataque = 1;
			magiaRepitiendo = true;
			
			if (magiaRepitiendo != actualMagia)
			{
				StartCoroutine(esperarDespuesUsarHabilidad(0));
				actualMagia = magiaRepitiendo;
			}
			
			if (habilidad1[0] != unidadHabilidades.Nulo)
			{
			
			
			StartCoroutine(habilidad(0));
			rotarColumnaAtack = true;
			ataquepreparado = true;
			}
			
			
			
		}
		
	
	}
	
	/// <summary>
	/// True when exactly one of buttons 0 and 1 is held; holding both or neither gives false.
	/// </summary>
	public virtual bool manteniedoPresionado()
	{
		bool ataqueBoton;
		ataqueBoton = false;
			
		bool habilidadBoton;
		habilidadBoton = false;
		
		bool manteniendo;
		manteniendo = false;
		
		if (presionandoDosBotones() < 2)
		{
			ataqueBoton = controles.botones[0];
			habilidadBoton = controles.botones[1];
			if (ataqueBoton || habilidadBoton)
				manteniendo = true;
		}
		
		return manteniendo;
	}
	
	/// <summary>
	/// Picks the leg animation from the dot product of the facing and the direction to objetivo.
	/// With the unit at the origin facing (0,0,1) and the target at (0,0,-5), the product is -5, so
	/// backWalking is chosen.
	/// </summary>
	public virtual void animacionPies()
	{
		Vector3 forward = transform.TransformDirection (Vector3.forward);
 		Vector3 toOther = objetivo.position - transform.position;
		if (Vector3.Dot (forward, toOther) < 0)
			subAnimacion = "backWalking";//caminando atras
		else
			subAnimacion = "walking";//caminando adelante
	}
	
	/// <summary>
	/// In touch mode, when rotarColumnaAtack and a target are set, the model turns toward a target
	/// within 1.2 times alcanceLargo (24 for 20) and eases back to its rest rotation beyond that.
	/// In keyboard mode the mouse is projected onto layer 12, and either the model (rotarModelo) or
	/// the whole unit turns toward that point. A missed ray leaves x and z of objetivoPos at zero.
	/// </summary>
	public virtual void mirarObjectivo(bool rotarModelo)
	{
		Vector3 objetivoPos = new Vector3();
		Quaternion temRot = new Quaternion();
		
		if (rotarColumnaAtack)
			if (objetivo != null)
		{
			
			float dist = Vector3.Distance(objetivo.position,transform.position);
			
			if (!joyLeft.teclado)
			if(!(dist >=alcanceLargo*1.2f))
			{
			objetivoPos = objetivo.position;
			objetivoPos.y = modelo.transform.position.y;	
			Vector3 relativePos = objetivoPos - modelo.transform.position;
			
			temRot = new Quaternion();
			
			if (relativePos != Vector3.zero)
				 temRot = Quaternion.LookRotation(relativePos);
			
			animacionPies();
			
			modelo.transform.rotation = Quaternion.Slerp(modelo.transform.rotation, temRot, Time.deltaTime * 10);
			}
			else
			modelo.transform.localRotation = Quaternion.Slerp(modelo.transform.localRotation, originalRotacion , Time.deltaTime * 5);
		}
		
		
		
		if (joyLeft.teclado)
		{
			camara = GameObject.Find("Main Camera");
			Ray ray = camara.camera.ScreenPointToRay (Input.mousePosition);
	        int layerM  = (1 << 12);
	        RaycastHit selected = new RaycastHit();
		
			
		
			if (Physics.Raycast (ray,out selected, Mathf.Infinity,layerM))
			{
			
				objetivoPos = selected.point;
				objetivoPos.y = transform.position.y;
		}
		
		if (rotarModelo)
		{
			objetivoPos.y = modelo.transform.position.y;
			
			Vector3 relativePos = objetivoPos - modelo.transform.position;
			
			if (relativePos != Vector3.zero)
				temRot = Quaternion.LookRotation(relativePos);
		
			animacionPies();
			
			modelo.transform.rotation = Quaternion.Slerp(modelo.transform.rotation, temRot, Time.deltaTime * 10);
		}
		else
		{
			objetivoPos.y = transform.position.y;
			
			Vector3 relativePos = objetivoPos - transform.position;
		
			if (relativePos != Vector3.zero)
				temRot = Quaternion.LookRotation(relativePos);
		
			transform.rotation = Quaternion.Slerp(transform.rotation, temRot, Time.deltaTime * 10);
		}
		}
	}
	
	
	/// <summary>
	/// Counts how many of buttons 0 and 1 are held, from 0 to 2.
	/// </summary>
	public virtual int presionandoDosBotones()
	{
		
		int presionandoDosBotones = 0;
		
		if (controles.botones[0])
			presionandoDosBotones++;
		if (controles.botones[1])
			presionandoDosBotones++;
		
		return presionandoDosBotones;
	}
	
	/// <summary>
	/// In keyboard mode, returns where the mouse ray meets layer 12, at the unit's height, or the
	/// zero vector when it meets nothing. Otherwise returns objetivo's position, which must then be
	/// set.
	/// </summary>
	public virtual Vector3 posMouse()
	{
		
		Vector3 temPos;
		
		if (joyLeft.teclado)
		{
		temPos = new Vector3();	
		
		
	    int layerM  = (1 << 12);
        
	    
	    RaycastHit selected = new RaycastHit();
	    
	    camara = GameObject.Find("Main Camera");
	    	
		Ray ray = camara.camera.ScreenPointToRay (Input.mousePosition);
	    
		
		if (Physics.Raycast (ray,out selected, Mathf.Infinity,layerM))
		{
			
				temPos = selected.point;
				temPos.y = transform.position.y;
		}
		}
		else
		temPos = objetivo.transform.position;
		
		return temPos;
	}
	
	/// <summary>
	/// Player step. When idle, it reads the buttons unless both are held, lets
	/// metodo.asecharEnemigo trigger an automatic attack, and moves through metodo.moverConTeclas
	/// with alcanceLargo as range for ranged units and alcanceCorto for others. During a held
	/// attack it picks Atack2 when running or AtackSimple when standing. It sets the agent speed to
	/// velocidad/4 in integer math (8 gives 2, 3 gives 0) and restores velocidad when the attack
	/// ends.
	/// </summary>
	public virtual void estadosPlayer()
	{
		
		 if (!atacando)
		{
			
			 
			if (presionandoDosBotones()<2)
			presionandoBotones(false);
			
				if (metodo.asecharEnemigo(tipo,joyLeft))
			{
				presionandoBotones(true);
				
				if (objetivo != null)
				mirandoEnemigo = true;
				else
				mirandoEnemigo = false;
				
			}
			else
			{
			mensaje = "standbye";
			mirandoEnemigo = false;
			
			}
			
			if (tipo == tipoUnidad.alcance || tipo == tipoUnidad.alcanceEstatico)
				mensaje = metodo.moverConTeclas(nav, joyLeft, transform, distancia,distanciaPos, layerMask, atacando, alcanceLargo ,alcanceCorto,tipo,unidad,
				controles.botones[0]);
			else
				mensaje = metodo.moverConTeclas(nav, joyLeft, transform, distancia,distanciaPos, layerMask, atacando, alcanceCorto ,alcanceCorto,tipo,unidad,
				controles.botones[0]);
		}
		else
		if (rotarColumnaAtack)
			if (vista != null)
		{
			
			// During a shot or an ability with vista set, movement continues, so the unit can walk
			// while firing.
			if (tipo == tipoUnidad.alcance || tipo == tipoUnidad.alcanceEstatico)
				mensaje = metodo.moverConTeclas(nav, joyLeft, transform, distancia,distanciaPos, layerMask, atacando, alcanceLargo ,alcanceCorto,tipo,unidad,
				controles.botones[0]);
			else
				mensaje = metodo.moverConTeclas(nav, joyLeft, transform, distancia,distanciaPos, layerMask, atacando, alcanceCorto ,alcanceCorto,tipo,unidad,
				controles.botones[0]);
		}
		
		
		
		if (atacando && manteniedoPresionado() && ataquepreparado)
		{
			if (mensaje == "Run")
			{
			
				if (vista != null && objetivo != null)
					mirarObjectivo(true);
			
				mensaje = "Atack2";
			}
			else
			{
				mirarObjectivo(false);
				if (!joyLeft.teclado)
					mirarA();
					
			
				if (manteniedoPresionado())
				{
					mensaje = "AtackSimple";
			
					if (nav != null)
						if (nav.enabled == true)
						nav.destination = transform.position;
				
					if (modelo != null)
					 modelo.transform.localRotation = Quaternion.Slerp(modelo.transform.localRotation, originalRotacion , Time.deltaTime * 10);
				}
				
			
			}
			
			
			// A melee swing leaves rotarColumnaAtack false, so it always shows AtackSimple.
			if (!rotarColumnaAtack)
				{
					mensaje = "AtackSimple";
			
					if (modelo != null)
					 	modelo.transform.localRotation = Quaternion.Slerp(modelo.transform.localRotation, originalRotacion , Time.deltaTime * 10);
				}
		
			
			if (nav != null)
				nav.speed = (int)(velocidad/4);
		}
		
		if (!atacando)
		{
			if (modelo != null)
					 	modelo.transform.localRotation = Quaternion.Slerp(modelo.transform.localRotation, originalRotacion , Time.deltaTime * 5);	
			
			if (laser != null)
					laser.SetActive(false);
			if (nav != null)
				nav.speed = velocidad;
		
		}
		else
		if (!manteniedoPresionado())
		{
			
			if (mensaje != "Run")
				mensaje = "AtackSimple";
			else
				if (modelo != null)
					mensaje = "Atack2";
				else
					mensaje = "AtackSimple";
		}
	}
	
	/// <summary>
	/// Routes the step by controller. A player either shows muerte or, unless controls are locked,
	/// runs estadosPlayer. NPC and NPCM units follow lider: asercar walks to within alcanceCorto +
	/// 2 of it and switches to alerta when the distance check passes, and alerta runs
	/// maquina_estados and returns to asercar when the check against rangoVision - 3 fails. With
	/// alcanceCorto 3 and rangoVision 30, the two thresholds are 5 and 27. Any other controller
	/// holds position.
	/// </summary>
	public virtual void estados_function()
	{
		

		if (IA == control.player)
		{
		
			if (vida <= 0)
				mensaje = "muerte";
			else
				if (!bloquearControles)
				estadosPlayer();
		}
		else
		if (IA == control.NPC || IA == control.NPCM)
		{
			bool distanciaOk;
			distanciaOk = false;
			switch(subEstado)
			{
				
				case "asercar":
					distanciaOk = metodo.comprobarDistancias(transform.position,lider,alcanceCorto + 2,modoLider);
					
					if (modelo != null)
							 		modelo.transform.localRotation = Quaternion.Slerp(modelo.transform.localRotation, originalRotacion , Time.deltaTime * 10);
					if (distanciaOk == true)
					subEstado = "alerta";
				
					else
					{
						if (laser != null)
						laser.SetActive(false);
					
						atacando = false;
						
						if (navegation)
						{
							if (nav)
							nav.stoppingDistance = alcanceCorto + 2;
							
							if (nav)
							nav.destination = lider.position;
							// Each step spent walking to the leader restarts the cooldown routine,
							// which clears atacando and, for an NPC, rolls the next attack.
							StartCoroutine(esperarDespuesUsarHabilidad(0));
							
							mensaje = "Run";
						
						}
						
					}
					
						
					
					// Death parks the sub-state at nulo, which no case handles, so the unit stops
					// acting here.
					if (estado == "muerte")
						{
							subEstado = "nulo";
							if (nav)
							nav.enabled = false;
						}
					else
						if (nav)
						nav.enabled = true;
						
					break;
					
				case "alerta":
					
					if (modelo != null)
							 		modelo.transform.localRotation = Quaternion.Slerp(modelo.transform.localRotation, originalRotacion , Time.deltaTime * 10);
					
					maquina_estados();
					
					distanciaOk = metodo.comprobarDistancias(transform.position,lider,rangoVision - 3,modoLider);
					if (distanciaOk == false)
					subEstado = "asercar";
				
				
				if (estado == "muerte")
					subEstado = "nulo";
					
					break;
				
			}
		}
		else
		{
			if (nav)
			nav.stoppingDistance = alcanceCorto + 2;
			if (nav)
			nav.destination = transform.position;
			mensaje = "Standbye";
			
			}
	}
  	
    /// <summary>
    /// Empty here. Start and FixedUpdate call it for Boss units, so an override in a subclass
    /// receives those calls.
    /// </summary>
    public virtual void bossIA()
    {
    }
    
    /// <summary>
    /// Regenerates magiaMax/5 per second in integer math: 30 gives 6 per second, and a magiaMax
    /// below 5 gives none. The check runs before the addition, so the last step can go slightly
    /// above magiaMax.
    /// </summary>
    public virtual void recoverMagia()
    {
    	int c = magiaMax/5;
    	
    	if (!(magia >= magiaMax))
    	magia += c * Time.deltaTime;
    }
    
    /// <summary>
    /// Casts the ability in slot id. bolaFuego, acido and pinchos face the target and fire prefabs
    /// 0, 1 and 2 through lanzamiento, which checks and spends 10 mana. convocar fires prefab 4: a
    /// player needs 10 mana and loses all of it, while an NPC goes through the usual mana check.
    /// Missiles cost 10, are broadcast as LanzarMisiles and cannot overlap until delay has passed.
    /// </summary>
    public virtual IEnumerator habilidad(int id)
    {

    		unidadHabilidades unidadHabilidades_ = habilidad1[id];
    	
    	
    			if (unidadHabilidades_ == unidadHabilidades.bolaFuego)
    			{
    				if (IA == control.player)
						metodo.mirandoObjetivo(gameObject,joyLeft);
					else 
						metodo.mirandoObjetivoNPC (gameObject);
    				
    					StartCoroutine(lanzamiento(EfectosEspeciales.efectosE.prefabs[0],damageMagic,true));
    		}
    			else
    				if (unidadHabilidades_ == unidadHabilidades.acido)
    			{
    				if (IA == control.player)
						metodo.mirandoObjetivo(gameObject,joyLeft);
					else 
						metodo.mirandoObjetivoNPC (gameObject);
    					
    					StartCoroutine(lanzamiento(EfectosEspeciales.efectosE.prefabs[1],damageMagic,true));
    		}
    			else
    				if (unidadHabilidades_ == unidadHabilidades.pinchos)
    			{
    				if (IA == control.player)
						metodo.mirandoObjetivo(gameObject,joyLeft);
					else 
						metodo.mirandoObjetivoNPC (gameObject);
    					
    					StartCoroutine(lanzamiento(EfectosEspeciales.efectosE.prefabs[2],damageMagic,true));
    		}
    			else
    				if (unidadHabilidades_ == unidadHabilidades.envestida)
    				{
    				// The charge needs at least 10 mana and must not start on top of another
    				// attack. The mana is spent inside envestidaHabilidad, only when the path
    				// check passes. An NPC short of mana goes to its cooldown, as for the beam and
    				// the missiles, so that it attacks again.
    				if (!(magia < 10 ) && !atacando)
    					envestidaHabilidad();		
    				else if (IA != control.player && magia < 10)
    					StartCoroutine(esperarDespuesUsarHabilidad(0));
    					}
    				
    			else
    				if (unidadHabilidades_ == unidadHabilidades.rayo)
    				{
    					// The beam checks its own mana and starts its own cooldown inside
    					// rayoHabilidad.
    					rayoHabilidad();
    				}
    			else
    				if (unidadHabilidades_ == unidadHabilidades.convocar)
    				{
    					if (IA == control.player)
    					{
    						if (!(magia < 10 ))
    						{
    						metodo.mirandoObjetivo(gameObject,joyLeft);
    						magia = 0;
    						StartCoroutine(lanzamiento(EfectosEspeciales.efectosE.prefabs[4],damageMagic,false));
    					}
    				}
    				else
    				{
    						metodo.mirandoObjetivoNPC (gameObject);
    						StartCoroutine(lanzamiento(EfectosEspeciales.efectosE.prefabs[4],damageMagic,true));
    				}
    				}
    			
    			else
    				if (unidadHabilidades_ == unidadHabilidades.misiles)
    			{
    				if (!missiles)
    				if (!(magia < 10 ))
    				{
    				missiles = true;
    				magia -= 10;
    					
    					if (IA != control.player)
							metodo.mirandoObjetivoNPC (gameObject);
    					
    					BroadcastMessage("LanzarMisiles",damageMagic,SendMessageOptions.DontRequireReceiver);
    					yield return new WaitForSeconds(delay);
    					missiles = false;
    					StartCoroutine(esperarDespuesUsarHabilidad(0));
    				}
    				else if (IA != control.player)
    					StartCoroutine(esperarDespuesUsarHabilidad(0));
    		}
    }
    
    /// <summary>
    /// Channelled beam. It faces a target inside alcanceLargo; then, with life and at least 10
    /// mana, it sets atacando, turns the laser on and starts levantarBoton with button 1 and the
    /// current presionandoataque. An NPC also starts a 3 s cooldown, which clears atacando and so
    /// ends the beam unless the target is lost or mana runs out first. An NPC short of mana goes
    /// straight to the cooldown.
    /// </summary>
    public virtual void rayoHabilidad()
    {
    
    if (objetivo != null)
		{
			float dist = Vector3.Distance(objetivo.position,gameObject.transform.position);
			
			if (!(dist >=alcanceLargo))
		{

						Vector3 relativePos = objetivo.position - gameObject.transform.position;
							mirando = true;
							if (relativePos != Vector3.zero)
								rotacion = Quaternion.LookRotation(relativePos);
		}		
		}
		
    	if (vida > 0 && !(magia < 10))
    	{
    		atacando = true;

			if (IA != control.player)
				mensaje = "AtackSimple";
			
    		StartCoroutine(activarLaser(true));
    		
    		
    		
    		StartCoroutine(levantarBoton(1,presionandoataque));

    		if (nav != null)
    		nav.destination = gameObject.transform.position;
    		
    		if (IA != control.player)
				StartCoroutine(esperarDespuesUsarHabilidad(3));
		}
		else if (IA != control.player)
			StartCoroutine(esperarDespuesUsarHabilidad(0));
		
    	
    }
    
    
    /// <summary>
    /// Charge ability. It needs a target inside alcanceLargo and a passing
    /// metodo.distanciaCorriendo check over that range; it then sets atacando, shows Salto, spends
    /// 10 mana and runs moverAObjetivo. Every other outcome goes straight to the cooldown.
    /// </summary>
    public virtual void envestidaHabilidad()
    {
    	if (objetivo != null)
		{
			float dist = Vector3.Distance(objetivo.position,gameObject.transform.position);
			
			if (!(dist >=alcanceLargo))
		{

						
							
							gameObject.transform.LookAt(objetivo.position);
					
			if (metodo.distanciaCorriendo(gameObject.transform,alcanceLargo,layerMask,objetivo))
			{
				atacando = true;
				mensaje = "Salto";
				
				magia -= 10;
				gameObject.transform.LookAt(objetivo.position);

				StartCoroutine(moverAObjetivo());
			}
			else
				StartCoroutine(esperarDespuesUsarHabilidad(0));
		}
		else
			StartCoroutine(esperarDespuesUsarHabilidad(0));
		}
		else
			StartCoroutine(esperarDespuesUsarHabilidad(0));
    	
    }
    
    
    /// <summary>
    /// Each physics step, units other than Mineral, Boss and construccion refresh navegation and
    /// run estados_function. A Boss runs bossIA, and a player that is facing an enemy turns toward
    /// rotacion. Dead units have their agent turned off. The animation and sub-animation names are
    /// then broadcast only when they change, so an animation is not restarted every step, and mana
    /// regenerates, even after death.
    /// </summary>
    public virtual void FixedUpdate()
    {
    	
		
		
		if (estado != "muerte")
			{
				
		if (unidad != unidadClase.Mineral && unidad != unidadClase.Boss && unidad != unidadClase.construccion)
		{
				
			if (nav)
				navegation = nav.enabled;
			else
				navegation = false;
				
			 estados_function();
		}
			
		if (unidad == unidadClase.Boss)
			bossIA();
		
		if (IA == control.player)
			if (mirandoEnemigo == true)
		{
			
			if (estado == "standbye")
			if (modelo != null)
			 modelo.transform.localRotation = Quaternion.Slerp(modelo.transform.localRotation, originalRotacion , Time.deltaTime * 10);
			
			transform.rotation = Quaternion.Slerp(transform.rotation, rotacion, Time.deltaTime * 10);
		}
		
		}
		else
		{
		if (nav)
			nav.enabled = false;
		navegation = false;
		}
		
		// Any unit at zero health shows muerte, including those that skip estados_function.
		if (vida <= 0)
			mensaje = "muerte";
		
		
		
		
		if (mensaje != mensaje_)
		{
			gameObject.BroadcastMessage("cambiaranimacion",mensaje, SendMessageOptions.DontRequireReceiver);
			mensaje_ = mensaje;
		}
		
		if (subAnimacion != subAnimacion_)
		{
			gameObject.BroadcastMessage("cambiarSubAnimacion",subAnimacion, SendMessageOptions.DontRequireReceiver);
			subAnimacion_ = subAnimacion;
		}
		
		recoverMagia();
		
    }
}
