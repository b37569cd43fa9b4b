/*
 * Rotates the object smoothly toward one entry of rotaciones and, when enabled, lets a mouse drag
 * step through the entries with wraparound. Start overwrites entry 0 with the starting rotation.
 */
using UnityEngine;

[System.Serializable]
public class rotarSelector : MonoBehaviour
{

	public int actual=0;
	public Quaternion[] rotaciones;
	private  int estadosMouse=0;
	private Vector2 posicionini;
	
	public bool enable=false;

	public virtual void Start()
	{
		rotaciones[0]=this.transform.rotation;
	}

	public virtual void iniciar(bool active_)
	{
		enable=active_;
	}

	public virtual void Update()
	{
		this.transform.rotation=Quaternion.Slerp(this.transform.rotation, rotaciones[actual], 1.5f  * Time.deltaTime);
	  
		if (enable) {
			if (estadosMouse == 0) {
				if (Input.GetKeyDown (KeyCode.Mouse0)) {
					this.posicionini.x = Input.mousePosition.x;
					estadosMouse = 1;
				}
			} else if (estadosMouse == 1) {
				if (Input.GetKeyUp (KeyCode.Mouse0)) {
					this.posicionini.y = Input.mousePosition.y;
					Vector2 posicionFin=new Vector2(Input.mousePosition.x,Input.mousePosition.y);
					float distancia=Vector2.Distance(posicionFin,posicionini);
					// posicionini.y was set to the release y, so only horizontal movement counts
					// toward the 70-pixel threshold; a rightward release goes to the next entry
					// and a leftward one to the previous.
					if(distancia>70){
						if(posicionFin.x>posicionini.x){
							if(actual<rotaciones.Length-1){
								actual++;
							}else{
								actual=0;
							}
					
						}else{
							if(actual>0){
								actual--;
							}else{
								actual=rotaciones.Length-1;
							}
					
					
						}
					}
					estadosMouse = 0;
				}
			}

		}
	}

}
