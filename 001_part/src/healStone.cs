/*
 * Every intervalo seconds, sends curar to each collider tagged jugador within radius, with
 * curacion truncated to an int (20.7 heals 20).
 */
using UnityEngine;
[System.Serializable]
public class healStone : MonoBehaviour
{
	public float radius = 5.0f; 
	public float power = 10.0f; 
	public  int intervalo=2;
	private float timer;
	
	
	public float curacion=20;
	public  virtual  void Update ()
	{
		if(timer<Time.time){
			Vector3 explosionPosition = transform.position; 
			Collider[] colliders = Physics.OverlapSphere(explosionPosition, radius); 
			foreach (Collider hit in colliders) {
				
				if (!hit)
					continue; 
				
				
				if(hit.tag =="jugador")
					hit.gameObject.SendMessage("curar",(int)curacion,SendMessageOptions.DontRequireReceiver); 
				
			} 
			
			// The next pulse is timed from now, so the first runs on the first frame because timer
			// starts at 0.
			timer= Time.time+intervalo;
		}
	}
}
