/*
 * Runs a looping three-shot menu camera by setting a camaraControlador's offset fields and by
 * moving and spinning a pivot object. animacionDeCamara picks the shot. animacionDeCamaraTemp
 * remembers the last shot that was set up, so each shot's one-time setup runs only on its first
 * frame. After that, a timer moves on to the next shot: shots 0 and 1 last over 10 seconds, shot 2
 * over 5, and then the sequence returns to shot 0.
 */
using UnityEngine;
[System.Serializable]
public class camaraMenu : MonoBehaviour {
	public GameObject camara;
	public double animacionDeCamara=  0;
	/// <summary>
	/// Starts at 20, which differs from every shot number, so shot 0's setup runs on the very first
	/// frame.
	/// </summary>
	private double animacionDeCamaraTemp=  20;
	private double TiempoCambioCamara;
	public GameObject camaraPoint;
	public Transform[] vistasObjetivos;
	public  double unidadSelecta;
	public double alejando;
	public Transform[] camaraPosiciones;
	public Transform targetPosition;
	
	public GameObject[] Modelos3D;
	[System.NonSerialized]
	public static  bool permisoPresionar;
	public virtual void  Start (){
		permisoPresionar= false;
	}
	public virtual void  Update (){
		tirosDeCamara();
		
	}
	public virtual void  tirosDeCamara (){
		// camara must carry a camaraControlador, because each shot's setup writes that component's
		// fields.
		var scriptCamara=  (camaraControlador)(camara.GetComponent(typeof(camaraControlador)));
		if (animacionDeCamara ==  0) {
			if(animacionDeCamaraTemp !=  animacionDeCamara) {
				scriptCamara.camaraY=  0;
				alejando=  0; 
				TiempoCambioCamara=  0;
				// Puts the pivot back at the second view target, so vistasObjetivos needs at least
				// two entries.
				camaraPoint.transform.position=  vistasObjetivos[1].position;
				scriptCamara.distance2=  30;
				scriptCamara.distanceAltura=  -31;
				var tempAngulosCamaraPoint= camaraPoint.transform.localEulerAngles; 
				tempAngulosCamaraPoint.y= 5;
				camaraPoint.transform.localEulerAngles= tempAngulosCamaraPoint;
				animacionDeCamaraTemp=  animacionDeCamara;
			}
			// Only shot 0 also drifts the pivot toward targetPosition, at 2 units per second.
			camaraPoint.transform.position=  Vector3.MoveTowards(camaraPoint.transform.position, targetPosition.position, 2*Time.deltaTime);
			// Spins the pivot at 10 degrees per second by lowering its local yaw.
			float nuevaY=  camaraPoint.transform.localEulerAngles.y - 10*Time.deltaTime;
			var tempAngulosPoints= camaraPoint.transform.localEulerAngles; 
			tempAngulosPoints.y= nuevaY;
			camaraPoint.transform.localEulerAngles= tempAngulosPoints;
			TiempoCambioCamara+=  1*Time.deltaTime;
			// Example: at 60 fps each frame adds about 0.0167, so the switch comes after roughly
			// 600 frames.
			if(TiempoCambioCamara >  10) animacionDeCamara=  1;
		} else if (animacionDeCamara ==  1) {
			if(animacionDeCamaraTemp !=  animacionDeCamara) {
				camaraPoint.transform.position=  vistasObjetivos[1].position;
				var tempAngulosCamaraPoint1= camaraPoint.transform.localEulerAngles; 
				tempAngulosCamaraPoint1.y= 5;
				camaraPoint.transform.localEulerAngles= tempAngulosCamaraPoint1;
				scriptCamara.distanceAltura=  -73.86f;
				scriptCamara.distance2=  200;
				TiempoCambioCamara=  0;
				animacionDeCamaraTemp=  animacionDeCamara;
			}
			float nuevaY1=  camaraPoint.transform.localEulerAngles.y - 10*Time.deltaTime;
			var tempAngulosPoints1= camaraPoint.transform.localEulerAngles; 
			tempAngulosPoints1.y= nuevaY1;
			camaraPoint.transform.localEulerAngles= tempAngulosPoints1;
			TiempoCambioCamara+=  1*Time.deltaTime;
			if(TiempoCambioCamara >  10) animacionDeCamara=  2;
		} else if (animacionDeCamara ==  2) {
			if(animacionDeCamaraTemp !=  animacionDeCamara) {
				camaraPoint.transform.position=  vistasObjetivos[1].position;
				var tempAngulosCamaraPoint2= camaraPoint.transform.localEulerAngles; 
				tempAngulosCamaraPoint2.y= 5;
				camaraPoint.transform.localEulerAngles= tempAngulosCamaraPoint2;
				scriptCamara.distanceAltura=  150.8f;
				scriptCamara.distance2=  147;
				scriptCamara.camaraY=  -27.7f;
				TiempoCambioCamara=  0;
				animacionDeCamaraTemp=  animacionDeCamara;
			}
			float nuevaY2=  camaraPoint.transform.localEulerAngles.y - 10*Time.deltaTime;
			var tempAngulosPoints2= camaraPoint.transform.localEulerAngles; 
			tempAngulosPoints2.y= nuevaY2;
			camaraPoint.transform.localEulerAngles= tempAngulosPoints2;
			TiempoCambioCamara+=  1*Time.deltaTime;
			if(TiempoCambioCamara >  5) animacionDeCamara=  0;
		}
	}		
}
