using UnityEngine;

[System.Serializable]
public class MetodosCharacter
{
	
	public bool moviendoAPosicion,enRango;
	public Vector3 newPos,antiguaPos;
	public float tiempo,time_;
	public GameObject camara, objetivo;
	public bool enemigoSeleccionado,enemigoAlcanzado,moviendoseConTeclas;
	/// <summary>
	/// 4608 is the mask used to pick clicked targets and for the forward ray in distanciaCorriendo;
	/// walkable ground is tested separately with mask 4096.
	/// </summary>
	public int layerMask = 4608;
	
	public virtual void Start(){
		camara = GameObject.Find ("Main Camera");
	}
	
	
	/// <summary>
	/// Only turns an NPC toward its objective; it does nothing when there is no objective or the
	/// unit's state is "muerte".
	/// </summary>
	public virtual void mirandoObjetivoNPC(GameObject character){
		characters characters_ = (characters)character.GetComponent(typeof(characters));
		characters_.mensaje = "Standbye";
		if(characters_.objetivo !=null && characters_.estado !="muerte"){
			Vector3 target= characters_.objetivo.position - character.transform.position;
			characters_.rotacion = Quaternion.LookRotation(target);
		}
	}
	//mira el objetivo
	public virtual void mirandoObjetivo(GameObject character, Joystick joy){
		characters characters_ = (characters)character.GetComponent(typeof(characters));
		characters characters_enemigo = null;
		characters_.atacando = true;
		float dist = 0.0f;
		bool visible= false;
		if(characters_.objetivo!=null){
			characters_enemigo =(characters)characters_.objetivo.GetComponent(typeof(characters));
			dist = Vector3.Distance(characters_.objetivo.position,character.transform.position);
			if(dist < characters_.rangoVision && characters_enemigo.vida >0 && characters_.estado !="muerte"){
					characters_.mirando = true;
					Vector3 target;
					if(joy.teclado){
						target = characters_enemigo.posMouse() - character.transform.position;
					}else{
						target = characters_.objetivo.position - character.transform.position;
					}
					characters_.rotacion = Quaternion.LookRotation(target);
				
			}else{
				characters_.mirarPoint();
			}
		}else{
			characters_.mirarPoint();
		}
	}
	
	//cuenta los hijos incluyendo hijos complejos, es decir que los hijos de los hijos tambien los guarda en su misma primera capa.
	public virtual Transform[] contarSubOjects(GameObject objeto){
		Component[] subObjects = objeto.GetComponentsInChildren(typeof(Transform));
		int subCount = subObjects.Length;
		Transform temp = null;
		Transform parent = objeto.transform;
		Transform[] tempObjects = new Transform[subCount];
		int numHijos = 0;
		for(int i = 0; i < subCount; i++) {
			temp = subObjects[i] as Transform;
			if(temp == parent) {
				continue;
			}
			if(temp.parent != parent) {
				continue;
			}
			tempObjects[numHijos] = temp;
			numHijos += 1;
		}
		Transform[] subObjectsTransform = new Transform[numHijos];
		System.Array.Copy(tempObjects, subObjectsTransform, numHijos);
		return subObjectsTransform;
	}
	
	//comprovar si los joysticks de movimiento estan en algun movimiento
	public virtual bool comprobarmovimientos(Joystick joy){
		bool movimiento=false;
		Vector3 newForward= Vector3.zero;
		// The null check guards only this line; the lines below read joy.position again and will
		// throw if joy is null.
		if(joy != null) newForward =joy.position;
		//si el movimiento del personaje esta en la posicion de el movimiento
		newForward.z = joy.position.y;
		newForward.x = joy.position.x;
		newForward.y = 0;
		newForward.Normalize();
		if(joy.teclado) if(joy.mouse1 ||moviendoAPosicion) movimiento = true;
		// A dead zone of 0.2 on the normalized axes. Because the vector is normalized first, any
		// nonzero stick input passes it, e.g. (0.05, 0.01) becomes about (0.98, 0.20).
		if(newForward.x >0.2f) movimiento = true;
		if(newForward.x <-0.2f) movimiento = true;
		if(newForward.z >0.2f) movimiento = true;
		if(newForward.z <-0.2f) movimiento = true;
		return movimiento;
	}
	//logica del control
	public virtual Vector3 controlPref(Joystick 	joy, Transform trans,float distancia, bool atacando){
		//se mira el vector del joystick por la direccion donde esta hacia donde gira el personaje
		Vector3 newForward= joy.position;
		//la posicion actual del personaje del personaje por la direccion donde esta
		Vector3 trans2=trans.position;
		newForward.z = joy.position.y;
		newForward.x = joy.position.x;
		newForward.y = 0;
		//lo normalicamos
		newForward.Normalize();
		//chekeo si lo estoy jugando por teclado
		if(joy.teclado){
				if(!atacando) newForward*= distancia*2;
		}else{
				if(!atacando) newForward*= distancia*2;
		}
		//sumamos para que el vector este en el sitio donde estaba el personaje
		newForward+=trans2;
		//si la posicion sigue siendo igual a la posicion del personaje no se mueve
		if(newForward == trans2) newForward = Vector3.zero;
		//guardamos esa posicion para que el personaje ejecute
		if(joy.position.y !=0 || joy.position.x!= 0){
			newPos = newForward;
			moviendoAPosicion = false;
			enemigoAlcanzado = false;
			enRango = false;
			enemigoSeleccionado = false;
		}
		//provando con teclado
		if(joy.teclado){
			
			
			if(joy.mouse1){
				moviendoAPosicion = true;
				camara = GameObject.Find("Main Camera");
				Ray ray = camara.camera.ScreenPointToRay (Input.mousePosition);
				RaycastHit selected = new RaycastHit();
				RaycastHit selected2 = new RaycastHit();
				//comprobar zonas de caminata
				if(Physics.Raycast (ray, out selected, float.PositiveInfinity,4096)){
						newForward = selected.point;
						newForward.y = trans.position.y;
					}
				//saver si le estamos dando a un boton para aumentar la precision del mouse
				if(Physics.Raycast (ray, out selected, float.PositiveInfinity,layerMask)){
					
					Vector3 temp1= trans.position;
					Vector3 temp2 = newForward;
					//subirlo un poco.
					if(selected.collider.tag == "enemigo"){
						enemigoSeleccionado = true;
						objetivo = selected.collider.gameObject;
					}else{
						// Clicking something that is not tagged "enemigo" clears the whole
						// selection; the flag ends up false.
						enemigoSeleccionado = true;
						enemigoAlcanzado = false;
						enRango = false;
						enemigoSeleccionado = false;
						objetivo = null;
					}
					// Both ends are raised by 1 so the linecast runs above the floor. If anything
					// blocks the path, the destination is cut short at the hit point.
					temp1.y+=1;
					temp2.y+=1;
					if(Physics.Linecast(temp1,temp2,out selected2)){
							newForward = selected2.point;
							newForward.y = trans.position.y;
						}
					tiempo = Time.time+0.1f;
					antiguaPos = trans.position;
					newPos = newForward;
				}
			}else{
				//checkeo si el personaje se puede mover todavia si esta vivo
				
				if(moviendoAPosicion){
					Debug.DrawLine(trans.position,newPos);
					newForward = newPos;
					//distancia restante
					float distRest = Vector3.Distance(antiguaPos,trans.position);
					// Every 0.1 s it checks whether the unit moved more than 0.0005 since the last
					// sample. If it did not, the unit is taken as stuck and click-to-move stops.
					if(Time.time > tiempo){
									if(distRest > 0.0005f){
												tiempo = Time.time+0.1f;
												antiguaPos = trans.position;
											}else{
												moviendoAPosicion = false;
											}
								}
					//chekeo si a llegado al destino si a llegado deja de moverse aunte de que muera la maquina
					if(trans.position == newPos){
						moviendoAPosicion = false;
					}
				}
			}
		}
		
		return newForward;
	}
	//control por teclado
	public virtual Vector3 controlTeclado(Transform trans, float distancia){
		//se mira el vector del joystick por la direccion donde esta hacia donde gira el personaje
		Vector3 newForward= Vector3.zero;
			if(Input.GetKey(KeyCode.LeftArrow)||
				Input.GetKey(KeyCode.RightArrow)||
				Input.GetKey(KeyCode.DownArrow)||
				Input.GetKey(KeyCode.UpArrow)){
					newForward = trans.position;
				}
			//provando con teclado
			
			if(Input.GetKey(KeyCode.LeftArrow)){
				newForward.x-=distancia;
			}
			if(Input.GetKey(KeyCode.RightArrow)){
				newForward.x+=distancia;
			}
			if(Input.GetKey(KeyCode.UpArrow)){
				newForward.z+=distancia;
			}
			if(Input.GetKey(KeyCode.DownArrow)){
				newForward.z-=distancia;
			}
		return newForward;
	}
	
		public virtual bool calcularCollisiones(Vector3 pos1, Vector3 pos2,LayerMask layer){
		bool collision = false;
		RaycastHit h1=new RaycastHit();
		if(Physics.Linecast(pos1, pos2, out h1,layer)){
						collision = true;
					}
		Debug.DrawLine(pos1,pos2,Color.blue);
		return collision;
	}
	
	//logica del control
	public virtual Vector3 controlTeclado(Joystick 	joy, Transform trans,float distancia){
		//se mira el vector del joystick por la direccion donde esta hacia donde gira el personaje
		Vector3 newForward= joy.position;
		//la posicion actual del personaje del personaje por la direccion donde esta
		Vector3 trans2=trans.position;
		newForward.z = joy.position.y;
		newForward.x = joy.position.x;
		newForward.y = 0;
		//lo normalicamos
		newForward.Normalize();
		//chekeo si lo estoy jugando por teclado
		if(joy.teclado){
			newForward*= distancia*10;
		}else{
			newForward*= distancia*10;
		}
		//sumamos para que el vector este en el sitio donde estaba el personaje
		newForward+=trans2;
		//si la posicion sigue siendo igual a la posicion del personaje no se mueve
		if(newForward == trans2) newForward = Vector3.zero;
		//guardamos esa posicion para que el personaje ejecute
		if(joy.teclado){
			if(joy.presionandoTeclas)newPos = newForward;
		}

		return newForward;
	}
	//control cuando se esta moviendo por el teclado
	public virtual string moverConTeclas(NavMeshAgent nav, Joystick joy, Transform trans,float distancia, Transform distMax,LayerMask layer,bool atacando,float alcanceTemp, float alcanceCorto, tipoUnidad tipo, unidadClase unidad, bool ataquebasico){
		string mensaje =null;
		//comprovar movimiento
		bool movimiento= false;
		Vector3 newPos_ = trans.position;
		Vector3 newFor = controlTeclado(joy, trans, distancia);
		// Key input wins over stick input when both are present.
		newFor = controlTeclado(joy, trans, distancia);
		if(newFor != Vector3.zero) moviendoseConTeclas = true; else 
		moviendoseConTeclas = false;
		movimiento = comprobarmovimientos(joy);
		//si esta movinedose
		if(movimiento){
			//chekeo si el control de teclado esta funcionando
			if(!moviendoseConTeclas){
				if(!joy.ctrl) newPos_ = controlPref(joy, trans,distancia,atacando);
				else newPos_ = trans.position;
			}
			else{
				newPos_ = newFor ;
			}
		}
		// Melee and static-range units stay in place during a basic attack.
		if(tipo == tipoUnidad.corta ||tipo == tipoUnidad.alcanceEstatico){
			if(ataquebasico)newPos_ = trans.position;
		}
		
		//seteo la posicion y la animacion
		if(movimiento){
			if(!joy.ctrl)mensaje= "Run";
			else mensaje = "Standbye";
			bool collision=false;
			//los cañones no se mueven
			if(nav != null && nav.enabled)nav.stoppingDistance =0;
			if(nav != null && nav.enabled)if(!collision) {
				// During a basic attack with keys held, only Artillero units keep moving.
				if(ataquebasico && joy.presionandoTeclas){
					if(unidad == unidadClase.Artillero &&!enemigoSeleccionado && nav.enabled)nav.destination = newPos_;
				}else{
					if(!enemigoSeleccionado && nav.enabled)nav.destination = newPos_;
				}
			}
			else mensaje = "Standbye";
		}else{
			//si si el nav esta apagado que no este no podemos mandarle ordenes si no crashearia la unity
			if(nav != null && nav.enabled)nav.destination = trans.position;
			mensaje = "Standbye";
		}
		if(joy.ctrl){
			newPos_ = trans.position;
			// Ctrl + click means attack in place; it forces the selection on even with no
			// objetivo.
			if(joy.mouse1)enemigoSeleccionado = true;
		}
		//controles especiales para cuando se le ordena al personaje que siga a un enemigo determinado
		if(enemigoSeleccionado){
			float distSelected =0.0f;
			if( nav && objetivo!=null){
				distSelected = Vector3.Distance(objetivo.transform.position, trans.position);
				if(joy.ctrl){
					distSelected = 0;
				}
				// With ctrl, or while moving by keys and clicking, distance is forced to 0, so the
				// unit counts as in range at once.
				if(!joy.ctrl && moviendoseConTeclas && joy.mouse1){
						distSelected = 0;
				}
				
				// In range either when the forward ray hits the objective within alcanceCorto, or
				// when it is closer than alcanceTemp.
				if(distanciaCorriendo(trans,alcanceCorto,layerMask,objetivo.transform) || distSelected<alcanceTemp){
					if(nav.enabled)nav.destination = trans.position;
					newPos = trans.position;
					enemigoAlcanzado = true;
					if(tipo == tipoUnidad.corta){
						// Melee units only play the attack after the 1-second cooldown in time_
						// has passed; it is set in asecharEnemigo.
						if(Time.time>time_)
						mensaje ="Atack1";
						else
						mensaje = "Standbye";
					}else{
						mensaje = "Atack1";
					}
					enRango =true;
				}else{
					if(nav.enabled)nav.destination = newPos_;
					enRango =false;
					enemigoAlcanzado = false;
				}
			}else{
				
				//si no pongo nada y doy click izq se ataca a si mismo para evitar eso estoi ver por el control
				if(joy.ctrl && joy.mouse1){
					enemigoAlcanzado = true;
					mensaje ="Atack1";
					enRango =true;
				}else{
					enRango =false;
				}
				if(nav != null && nav.enabled)nav.destination = newPos_;
				enemigoSeleccionado = false;
			}
		}else{
			enRango =false;
			enemigoAlcanzado = false;
			if(movimiento){
				if(ataquebasico && joy.presionandoTeclas){
					if(unidad == unidadClase.Artillero && nav != null && nav.enabled)nav.destination = newPos_;
				}else{
					if(nav != null && nav.enabled)nav.destination = newPos_;
				}
			}
		}
		
		return mensaje;
	}
	
	//si puedo asecharle, el personaje
	public virtual bool asecharEnemigo(tipoUnidad tipo, Joystick joy){
		bool aseChar = enemigoAlcanzado;
		characters temp = null;
		if(objetivo != null)temp = (characters)objetivo.GetComponent(typeof(characters));
		if(enemigoAlcanzado){
			moviendoAPosicion = false;
			// A dead or missing objective ends the engagement.
			if(objetivo != null)
				if(temp.vida <=0)enemigoAlcanzado = false;
					else enemigoAlcanzado = true;
					else enemigoAlcanzado = false;
					
			if(!enRango)enemigoAlcanzado = false;
			//controlando velocidad de ataque
				
			if(enemigoAlcanzado && tipo == tipoUnidad.corta)if(Time.time>time_) {
				enemigoAlcanzado = true;
				time_ = Time.time+1f;
				}else enemigoAlcanzado =false;
			if(joy.ctrl && joy.mouse1)enemigoAlcanzado = true;
			if(joy.presionandoTeclas){
				moviendoAPosicion = false;
				enemigoSeleccionado = false;
				enemigoAlcanzado = false;
			}
			aseChar = enemigoAlcanzado; 
		}
		return aseChar;
	}
	//controlando distancias
	public virtual bool comprobarDistancias(Vector3 posicion1, Transform posicion2, float rango, bool activo){
		bool act = false;
		float dis = 0f;
		if(activo){
			if(posicion2 !=null )dis = Vector3.Distance(posicion1,posicion2.position);
			if(dis >= rango)act = false;
			else act = true;
		}else act = true;
		return act;
	}
	
	/// <summary>
	/// Casts forward from 1 unit above the transform and is true only when the first collider hit
	/// within alcance is the objective itself.
	/// </summary>
	public virtual bool distanciaCorriendo(Transform pos1, float alcance,float layer, Transform objetivo){
		bool act = false;
		
		RaycastHit hit= new RaycastHit();
		Vector3 newPos_ = pos1.position;
		newPos_.y ++;
		//dibuja la linea de lejania
		Vector3 vectorColission = pos1.TransformDirection(Vector3.forward);
			if (Physics.Raycast(newPos_,vectorColission,out hit,alcance,(int)layer)){
				if(objetivo == hit.collider.gameObject.transform) act = true;
			}
		
		vectorColission*=alcance;
		Debug.DrawRay(newPos_,vectorColission,Color.yellow);
		
		return act;
	}
}
