/*
 * Drives a legacy Animation component from a state string. Callers set estados through
 * cambiaranimacion, and animar switches on that string to set the matching clip's time, wrap mode
 * and speed before cross-fading to it. When a shoulder transform is assigned, Start runs
 * separandoAnimaciones to split the body: the walking clips drive most bones, and the
 * attack-while-walking clip drives the shoulder branch on a higher layer. Each state then turns
 * those two layered clips on or off. cambiarVelocidad and cambiarSubAnimacion change part of that
 * setup and rerun animar, so the current state is applied again.
 */
using System;
using UnityEngine;

[System.Serializable]
public class animacionPlayer : MonoBehaviour
{
public AnimationClip idleAnimacion;
public AnimationClip idleAnimacion2;
public AnimationClip runAnimacion;
public AnimationClip atack1Animacion;
public AnimationClip atack2Animacion;
public AnimationClip atack3Animacion;
public AnimationClip magiaAnimacion;
public AnimationClip muerteAnimacion;
public AnimationClip saltoAnimacion;
public AnimationClip atrapadoAnimacion;
public AnimationClip mareado1Animacion;
public AnimationClip mareado2Animacion;

public AnimationClip walkingAnimacion;
public AnimationClip AtackWalkingAnimacion;
public AnimationClip backWalkingAnimacion;
public AnimationClip danado;

/// <summary>
/// These speeds are doubles, so each use casts to float. The idle speed also scales the dizzy
/// states (×1.5: 0.3 becomes 0.45) and atrapado (×2: 0.3 becomes 0.6).
/// </summary>
public double velocidadAnimacionStandbye = .3f;
public double velocidadAnimacionAtaque = .6f;
public double velocidadAnimacionAtaque2 = .6f;
public double velocidadAnimacionAtaque3 = .6f;
public double velocidadAnimacionAtaque4 = .6f;

public double velocidadAnimacionrun = .8f;
public double velocidadAnimacionMagia = .6f;

public double velocidadSalto=.5f;
/// <summary>
/// The death speed is already a float and is assigned without a cast.
/// </summary>
public float animacionMuerte=.5f;

public double velocidadAtaqueMoviendose = .3f;
private bool muriendo=false;
/// <summary>
/// This is the key animar switches on. A string that matches no case plays nothing, but still ends
/// up in animacionActual.
/// </summary>
public string estados = "Standbye";
/// <summary>
/// Only the split-body Atack2 branch reads this. "walking" plays the walking clip forward at 0.5,
/// and any other value plays it backwards at -0.5.
/// </summary>
public string subAnimacion="walking";
private string subAnimacion_ = "";
private string animacionActual = "";
/// <summary>
/// Only Start sets this, and only when shoulder is assigned. It gates separandoAnimaciones and
/// every use of AtackWalkingAnimacion and walkingAnimacion inside animar.
/// </summary>
private bool isEnabled=false;
public Transform shoulder;
/// <summary>
/// separandoAnimaciones leaves this transform out of the walking clips' mixing lists.
/// </summary>
public Transform rotacion;


public void Start() {
if(shoulder!=null)isEnabled=true;
if(isEnabled)separandoAnimaciones();

muriendo=false;
animacionActual = idleAnimacion.name;
// The idle clip starts at a random point within its length, so characters started in the same
// frame don't move in lockstep.
GetComponent<Animation>()[idleAnimacion.name].time = UnityEngine.Random.Range(0f, GetComponent<Animation>()[idleAnimacion.name].length);
GetComponent<Animation>()[idleAnimacion.name].wrapMode = WrapMode.Loop;
GetComponent<Animation>()[idleAnimacion.name].speed = (float)velocidadAnimacionStandbye;
GetComponent<Animation>().CrossFade(idleAnimacion.name);

// Reapplies whatever estados holds. With the default "Standbye" this repeats the idle setup and
// picks a new random offset.
animar();
}

public void cambiarSubAnimacion(string anim_){
subAnimacion=anim_;
animar();
}

/// <summary>
/// Only the attack-while-walking clip is changed here. A speed of 0 also rewinds it to frame 0, so
/// the paused pose is the first frame. animar then reapplies the current state.
/// </summary>
public void cambiarVelocidad(float speed_) {
	if(AtackWalkingAnimacion!=null){
		GetComponent<Animation>()[AtackWalkingAnimacion.name].speed = speed_;
		if(speed_==0)GetComponent<Animation>()[AtackWalkingAnimacion.name].time = 0;
	}
	animar();
}

/// <summary>
/// GetComponentsInChildren returns this object's transform and all of its descendants. Each one
/// except rotacion is added non-recursively to both walking clips. Removing shoulder afterwards
/// takes out only that one bone, not its children. backWalkingAnimacion, walkingAnimacion and
/// AtackWalkingAnimacion must all be assigned. Atack2 calls this again each time it is entered in
/// split mode.
/// </summary>
public void separandoAnimaciones() {
    Component[] transforms = GetComponentsInChildren(typeof(Transform));
    int totaltransform = transforms.Length;
    Transform hijo;
    for (int x = 0; x < totaltransform; x++) {
        hijo = transforms[x] as Transform;
		  if(hijo==rotacion){
		  continue;
		  }
        GetComponent<Animation>()[backWalkingAnimacion.name].AddMixingTransform(hijo, false);

        GetComponent<Animation>()[walkingAnimacion.name].AddMixingTransform(hijo, false);
    }

    	GetComponent<Animation>()[walkingAnimacion.name].RemoveMixingTransform(shoulder);
     	GetComponent<Animation>()[backWalkingAnimacion.name].RemoveMixingTransform(shoulder);
        
        // The recursive add makes the attack-walking clip animate shoulder and every bone beneath
        // it.
        GetComponent<Animation>()[AtackWalkingAnimacion.name].AddMixingTransform(shoulder,true);
        
        GetComponent<Animation>()[AtackWalkingAnimacion.name].wrapMode = WrapMode.Loop;
        GetComponent<Animation>()[walkingAnimacion.name].wrapMode = WrapMode.Loop;
        GetComponent<Animation>()[backWalkingAnimacion.name].wrapMode = WrapMode.Loop;
        // The negative speed plays the back-walk clip in reverse.
        GetComponent<Animation>()[backWalkingAnimacion.name].speed = -0.5f;
        GetComponent<Animation>()[walkingAnimacion.name].speed = 0.5f;

        // Layer 10 sits above the default layer 0, where the walking clips play, so the two can
        // run together with these half weights.
        GetComponent<Animation>()[AtackWalkingAnimacion.name].layer=10;
        GetComponent<Animation>()[AtackWalkingAnimacion.name].weight=0.5f;
        GetComponent<Animation>()[walkingAnimacion.name].weight=0.5f;
        GetComponent<Animation>()[backWalkingAnimacion.name].weight=0.5f;
}

/// <summary>
/// Public entry point for changing state; boss.cs broadcasts it with names such as "BossAtack0" and
/// "Standbye".
/// </summary>
public void cambiaranimacion(string anima){
estados=anima;
animar();
}

public void animar() {

	// There is no default case, so an unknown state leaves the playing clips as they are.
	switch (estados) {

	case ("mareado1"): {
		if(isEnabled){
		GetComponent<Animation>()[AtackWalkingAnimacion.name].enabled=false;
		GetComponent<Animation>()[walkingAnimacion.name].enabled=false;
		}
		muriendo=false;
		animacionActual = mareado1Animacion.name;
		GetComponent<Animation>()[mareado1Animacion.name].wrapMode = WrapMode.Loop;
		GetComponent<Animation>()[mareado1Animacion.name].speed = (float)(velocidadAnimacionStandbye*1.5f);
		GetComponent<Animation>().CrossFade(mareado1Animacion.name);
		break;
	}

	case ("mareado2"): {
		if(isEnabled){
		GetComponent<Animation>()[AtackWalkingAnimacion.name].enabled=false;
		GetComponent<Animation>()[walkingAnimacion.name].enabled=false;
		}
		muriendo=false;
		animacionActual = mareado2Animacion.name;
		GetComponent<Animation>()[mareado2Animacion.name].wrapMode = WrapMode.Loop;
		GetComponent<Animation>()[mareado2Animacion.name].speed = (float)(velocidadAnimacionStandbye*1.5f);
		GetComponent<Animation>().CrossFade(mareado2Animacion.name);
		break;
	}

	case ("Standbye"): {
		if(isEnabled){
		GetComponent<Animation>()[AtackWalkingAnimacion.name].enabled=false;
		GetComponent<Animation>()[walkingAnimacion.name].enabled=false;
		}
		muriendo=false;
		animacionActual = idleAnimacion.name;
		GetComponent<Animation>()[idleAnimacion.name].time = UnityEngine.Random.Range(0f, GetComponent<Animation>()[idleAnimacion.name].length);
		GetComponent<Animation>()[idleAnimacion.name].wrapMode = WrapMode.Loop;
		GetComponent<Animation>()[idleAnimacion.name].speed = (float)velocidadAnimacionStandbye;
		GetComponent<Animation>().CrossFade(idleAnimacion.name);

	break;
	}

	case ("Standbye2"): {
		if(isEnabled){
		GetComponent<Animation>()[AtackWalkingAnimacion.name].enabled=false;
		GetComponent<Animation>()[walkingAnimacion.name].enabled=false;
		}
		muriendo=false;
		animacionActual = idleAnimacion2.name;
		GetComponent<Animation>()[idleAnimacion2.name].time = UnityEngine.Random.Range(0f, GetComponent<Animation>()[idleAnimacion2.name].length);
		GetComponent<Animation>()[idleAnimacion2.name].wrapMode = WrapMode.Loop;
		GetComponent<Animation>()[idleAnimacion2.name].speed = (float)velocidadAnimacionStandbye;
		GetComponent<Animation>().CrossFade(idleAnimacion2.name);

	break;
	}


	case ("Run"): {
	if(isEnabled){
		GetComponent<Animation>()[AtackWalkingAnimacion.name].enabled=false;
		GetComponent<Animation>()[walkingAnimacion.name].enabled=false;
		}
		animacionActual = runAnimacion.name;
		GetComponent<Animation>()[runAnimacion.name].time = UnityEngine.Random.Range(0f, GetComponent<Animation>()[runAnimacion.name].length);
		GetComponent<Animation>()[runAnimacion.name].wrapMode = WrapMode.Loop;
		GetComponent<Animation>()[runAnimacion.name].speed = (float)velocidadAnimacionrun;
		GetComponent<Animation>().CrossFade(runAnimacion.name);
	break;
	}
	
	// Walk starts no clip. It only turns off the attack-walking layer and leaves walkingAnimacion
	// enabled or disabled as it was.
	case ("Walk"): {
	if(isEnabled)GetComponent<Animation>()[AtackWalkingAnimacion.name].enabled=false;

		animacionActual = idleAnimacion.name;
	break;
	}
	
	case ("Atack1"): {
	if(isEnabled)
	GetComponent<Animation>()[AtackWalkingAnimacion.name].enabled=false;

		animacionActual = atack1Animacion.name;
		GetComponent<Animation>()[atack1Animacion.name].time = 0;
		GetComponent<Animation>()[atack1Animacion.name].wrapMode = WrapMode.Loop;
		GetComponent<Animation>()[atack1Animacion.name].speed = (float)velocidadAnimacionAtaque;
		GetComponent<Animation>().CrossFade(atack1Animacion.name);
	break;
	}
	
	// Atack4 reuses the atack1 clip, played once from the start at velocidadAnimacionAtaque4
	// instead of looping.
	case ("Atack4"): {
	if(isEnabled)
	GetComponent<Animation>()[AtackWalkingAnimacion.name].enabled=false;

		animacionActual = atack1Animacion.name;
		GetComponent<Animation>()[atack1Animacion.name].time = 0;
		GetComponent<Animation>()[atack1Animacion.name].wrapMode = WrapMode.Once;
		GetComponent<Animation>()[atack1Animacion.name].speed = (float)velocidadAnimacionAtaque4;
		GetComponent<Animation>().CrossFade(atack1Animacion.name);
	break;
	}
	
	case ("Atack2"): {
	// In split mode the layer mixing is rebuilt and both clips are cross-faded. CrossFade's
	// default mode stops only clips on the same layer, so walking on layer 0 keeps playing under
	// the attack on layer 10.
	if(isEnabled){
	
		GetComponent<Animation>()[AtackWalkingAnimacion.name].enabled=true;
		separandoAnimaciones();
		GetComponent<Animation>()[walkingAnimacion.name].wrapMode=WrapMode.Loop;
		GetComponent<Animation>()[AtackWalkingAnimacion.name].wrapMode=WrapMode.Loop;
	// This overrides the ±0.5 set in separandoAnimaciones. Backward walking here uses the walking
	// clip at negative speed, not backWalkingAnimacion.
	if(subAnimacion=="walking")GetComponent<Animation>()[walkingAnimacion.name].speed = 0.5f;
	else GetComponent<Animation>()[walkingAnimacion.name].speed = -0.5f;

		GetComponent<Animation>().CrossFade(walkingAnimacion.name);
		GetComponent<Animation>().CrossFade(AtackWalkingAnimacion.name);
	
	}else{
		animacionActual = atack2Animacion.name;
		GetComponent<Animation>()[atack2Animacion.name].time = 0;
		GetComponent<Animation>()[atack2Animacion.name].wrapMode = WrapMode.Loop;
		GetComponent<Animation>()[atack2Animacion.name].speed = (float)velocidadAnimacionAtaque2;
		GetComponent<Animation>().CrossFade(atack2Animacion.name);
	}
	
	break;
	}
	
	// Plays the atack2 clip looping from the start, but at velocidadAnimacionAtaque4 and with the
	// split-body layers off.
	case ("AtackSimple"): {
	if(isEnabled){
	GetComponent<Animation>()[AtackWalkingAnimacion.name].enabled=false;
	GetComponent<Animation>()[walkingAnimacion.name].enabled=false;

	}
		animacionActual = atack2Animacion.name;
		GetComponent<Animation>()[atack2Animacion.name].time = 0;
		GetComponent<Animation>()[atack2Animacion.name].wrapMode = WrapMode.Loop;
		GetComponent<Animation>()[atack2Animacion.name].speed = (float)velocidadAnimacionAtaque4;
		GetComponent<Animation>().CrossFade(atack2Animacion.name);
	break;
	}

	case ("Atack3"): {
	if(isEnabled){
	GetComponent<Animation>()[AtackWalkingAnimacion.name].enabled=false;
	GetComponent<Animation>()[walkingAnimacion.name].enabled=false;
}
		animacionActual = atack3Animacion.name;
		GetComponent<Animation>()[atack3Animacion.name].time = 0;
		GetComponent<Animation>()[atack3Animacion.name].wrapMode = WrapMode.Loop;
		GetComponent<Animation>()[atack3Animacion.name].speed = (float)velocidadAnimacionAtaque3;
		GetComponent<Animation>().CrossFade(atack3Animacion.name);
	break;
	}

	case ("Magia"): {
	if(isEnabled){
	GetComponent<Animation>()[AtackWalkingAnimacion.name].enabled=false;
	GetComponent<Animation>()[walkingAnimacion.name].enabled=false;
	}
		animacionActual = magiaAnimacion.name;
		GetComponent<Animation>()[magiaAnimacion.name].time = 0;
		GetComponent<Animation>()[magiaAnimacion.name].wrapMode = WrapMode.Once;
		GetComponent<Animation>()[magiaAnimacion.name].speed = (float)velocidadAnimacionMagia;
		GetComponent<Animation>().CrossFade(magiaAnimacion.name);
		
		// After the one-shot spell finishes, the idle clip is queued so the character returns to
		// idle by itself.
		GetComponent<Animation>().PlayQueued(idleAnimacion.name);
	break;
	}
	
	case ("muerte"): {
	if(isEnabled){
	GetComponent<Animation>()[AtackWalkingAnimacion.name].enabled=false;
	GetComponent<Animation>()[walkingAnimacion.name].enabled=false;
	}
		GetComponent<Animation>()[muerteAnimacion.name].time = 0;
		animacionActual = muerteAnimacion.name;
		GetComponent<Animation>()[muerteAnimacion.name].wrapMode = WrapMode.ClampForever;
		GetComponent<Animation>()[muerteAnimacion.name].speed =animacionMuerte;
		// Play switches instantly with no fade, and ClampForever holds the last frame of the death
		// pose.
		GetComponent<Animation>().Play(muerteAnimacion.name);

		muriendo = true;
	break;
	}
	
	case ("danado"): {
	if(isEnabled){
		GetComponent<Animation>()[AtackWalkingAnimacion.name].enabled=false;
		GetComponent<Animation>()[walkingAnimacion.name].enabled=false;
		}
		animacionActual = danado.name;
		GetComponent<Animation>()[danado.name].wrapMode = WrapMode.Once;
		// This speed is fixed here rather than taken from a field.
		GetComponent<Animation>()[danado.name].speed = 0.6f;
		GetComponent<Animation>().CrossFade(danado.name);
	break;
	}
	// Unlike Magia, this case does not rewind the clip and queues no idle afterwards.
	case ("MagiaOnce"): {
	if(isEnabled){
		GetComponent<Animation>()[AtackWalkingAnimacion.name].enabled=false;
		GetComponent<Animation>()[walkingAnimacion.name].enabled=false;
		}
		animacionActual = magiaAnimacion.name;
		GetComponent<Animation>()[magiaAnimacion.name].wrapMode = WrapMode.Once;
		GetComponent<Animation>()[magiaAnimacion.name].speed = (float)velocidadAnimacionMagia;
		GetComponent<Animation>().CrossFade(magiaAnimacion.name);
	break;
	}
	case ("Salto"): {
	if(isEnabled){
		GetComponent<Animation>()[AtackWalkingAnimacion.name].enabled=false;
		GetComponent<Animation>()[walkingAnimacion.name].enabled=false;
		}
		animacionActual = saltoAnimacion.name;
		// ClampForever holds the final jump frame until another state is set.
		GetComponent<Animation>()[saltoAnimacion.name].wrapMode = WrapMode.ClampForever;
		GetComponent<Animation>()[saltoAnimacion.name].speed = (float)velocidadSalto;
		GetComponent<Animation>().CrossFade(saltoAnimacion.name);
	break;
	}
	
	case ("atrapado"): {
	if(isEnabled){
	GetComponent<Animation>()[AtackWalkingAnimacion.name].enabled=false;
	GetComponent<Animation>()[walkingAnimacion.name].enabled=false;
	}
		muriendo=false;
		animacionActual = atrapadoAnimacion.name;
		// WrapMode.Default falls back to the wrap mode stored in the clip itself.
		GetComponent<Animation>()[atrapadoAnimacion.name].wrapMode = WrapMode.Default;
		GetComponent<Animation>()[atrapadoAnimacion.name].speed = (float)(velocidadAnimacionStandbye*2);
		GetComponent<Animation>().CrossFade(atrapadoAnimacion.name);

	break;
	}

	// The boss states skip the split-body handling. Each holds its last frame until the boss
	// broadcasts "Standbye". BossAtack0, 1 and 2 map to the atack1, atack2 and atack3 clips.
	case ("BossAtack0"): {
		animacionActual = atack1Animacion.name;
		GetComponent<Animation>()[atack1Animacion.name].time = 0;
		GetComponent<Animation>()[atack1Animacion.name].wrapMode = WrapMode.ClampForever;
		GetComponent<Animation>()[atack1Animacion.name].speed = (float)velocidadAnimacionAtaque;
		GetComponent<Animation>().CrossFade(atack1Animacion.name);
	break;
	}

	case ("BossAtack1"): {
		animacionActual = atack2Animacion.name;
		GetComponent<Animation>()[atack2Animacion.name].time = 0;
		GetComponent<Animation>()[atack2Animacion.name].wrapMode = WrapMode.ClampForever;
		GetComponent<Animation>()[atack2Animacion.name].speed = (float)velocidadAnimacionAtaque2;
		GetComponent<Animation>().CrossFade(atack2Animacion.name);
	break;
	}

	case ("BossAtack2"): {
		animacionActual = atack3Animacion.name;
		GetComponent<Animation>()[atack3Animacion.name].time = 0;
		GetComponent<Animation>()[atack3Animacion.name].wrapMode = WrapMode.ClampForever;
		GetComponent<Animation>()[atack3Animacion.name].speed = (float)velocidadAnimacionAtaque3;
		GetComponent<Animation>().CrossFade(atack3Animacion.name);
	break;
	}

	// Emerging plays the death clip backwards from its last frame.
	case ("emerger"): {
		animacionActual = muerteAnimacion.name;
		GetComponent<Animation>()[muerteAnimacion.name].time = GetComponent<Animation>()[muerteAnimacion.name].length;
		GetComponent<Animation>()[muerteAnimacion.name].wrapMode = WrapMode.ClampForever;
		GetComponent<Animation>()[muerteAnimacion.name].speed = -0.5f;
		GetComponent<Animation>().CrossFade(muerteAnimacion.name);
	break;
	}

	}
	// animacionActual ends up holding the state name, not the clip name set in the cases above.
	animacionActual=estados;
	subAnimacion_=subAnimacion;
}
	}
