/*
 * Runs a boss as a timed state machine inside bossIA. In standbye the boss tracks its target with
 * its head and waits until the target is in range and the TimeActuar deadline has passed. It then
 * broadcasts an attack message, handled by bossReceptor, and a matching animation state, handled
 * by animacionPlayer. The waiting states (recargando and esperarParaEmerge) clear the attack and
 * go back to standbye once the deadline passes.
 */
using System;
using UnityEngine;

[System.Serializable]
public class boss : characters
{
/// <summary>
/// A Time.time deadline that every state compares against.
/// </summary>
private float TimeActuar;
public Transform cabeza;

public override void bossIA() {
switch(estado){

case "standbye":
	
	if(objetivo!=null){
	
	Vector3 posi = objetivo.position;
	// Setting y to the head's own height makes the head turn only horizontally.
	posi.y=cabeza.position.y;
	cabeza.LookAt(posi);
	float dist = Vector3.Distance (objetivo.position, transform.position);
	// For example, alcanceLargo 10 gives a trigger range of 15. While the target is out of range
	// the deadline keeps moving 2 s ahead.
	if(dist<alcanceLargo*1.5f){
	if(TimeActuar<Time.time)estado="atacando";
	}else TimeActuar = Time.time+2;
	}

break;

case "atacando":

	bool emergeR = false;
	// Values 0 and 1 out of 0–9 give a 20% chance of the emerge branch. randomAtack is 0 or 1,
	// because the upper bound is exclusive.
	int randomEmerge = UnityEngine.Random.Range (0, 10);
	if(randomEmerge<2)emergeR=true;

	int randomAtack = UnityEngine.Random.Range (0, 2);
	if(!emergeR){
	gameObject.BroadcastMessage("atack"+randomAtack,transform,SendMessageOptions.DontRequireReceiver);
	gameObject.BroadcastMessage("cambiaranimacion","BossAtack"+randomAtack,SendMessageOptions.DontRequireReceiver);
	TimeActuar = 3+Time.time;
	estado="recargando";
	}else{
	// The emerge branch makes the boss immune and runs attack 2 for 6 s, then Salto for 1.2 s.
	// recargando then clears inmune.
	inmune=true;
	gameObject.BroadcastMessage("atack2",transform,SendMessageOptions.DontRequireReceiver);
	gameObject.BroadcastMessage("cambiaranimacion","BossAtack2",SendMessageOptions.DontRequireReceiver);
	TimeActuar = 6+Time.time;
	estado="esperarParaEmerge";
	}

break;

case "recargando":

	if(TimeActuar<Time.time){
	gameObject.BroadcastMessage("stop",SendMessageOptions.DontRequireReceiver);
	gameObject.BroadcastMessage("cambiaranimacion","Standbye",SendMessageOptions.DontRequireReceiver);
	TimeActuar = Time.time+1;
	inmune=false;
	estado="standbye";
	}

break;

case "esperarParaEmerge":

	if(TimeActuar<Time.time){
	gameObject.BroadcastMessage("stop",SendMessageOptions.DontRequireReceiver);
	gameObject.BroadcastMessage("cambiaranimacion","Salto",SendMessageOptions.DontRequireReceiver);
	TimeActuar = Time.time+1.2f;
	estado="recargando";
	}

break;

}
}
}
