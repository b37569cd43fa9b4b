/*
 * Carries out the boss's broadcast attacks. atack0 switches the laser on with a damage value, and
 * stop switches it off. atack1 fires seven acid balls 0.3 s apart after a short delay, and atack2
 * spawns tentacles beside the boss.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class bossReceptor : MonoBehaviour
{
public GameObject laser;
public GameObject acidoBola;
public GameObject tentaculos;
public float fuerzaZ=70;
public float fuerzaX=70;

public void Start() {

}

public void atack0(Transform posi) {

laser.SetActive(true);
laser.SendMessage("ponerDamg",3);

}

public IEnumerator atack1(Transform posi) {
yield return new WaitForSeconds(0.5f);
for(int x = 0;x< 7; x++){
GameObject bola = (GameObject)Instantiate(acidoBola, transform.position, transform.rotation);
// Force is applied in the ball's local axes: a random sideways push from -180 to 180, an upward
// push of 150, and a forward push from 350 to 700.
bola.rigidbody.AddRelativeForce(UnityEngine.Random.Range(-180,180), 150, UnityEngine.Random.Range(350,700));
yield return new WaitForSeconds(0.3f);
}
}

public IEnumerator atack2(Transform trans) {
yield return new WaitForSeconds(0.5f);
Vector3 posicion = transform.position;
// The tentacles spawn at ground height y=0, two units along x, and are parented to the boss so
// they move with it.
posicion.y=0;
posicion.x+=2;
GameObject tentaculos_ = (GameObject)Instantiate(tentaculos, posicion, trans.rotation);
tentaculos_.transform.parent=transform;
}

public void stop() {
laser.SetActive(false);
}
}
