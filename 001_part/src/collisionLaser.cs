/*
 * Casts two lines every frame. The first time a player-controlled character tagged jugador crosses
 * either line, it sends llegarAPunto up the hierarchy. Because max starts at 1, this fires once,
 * and afterwards Update, including the debug lines, does nothing.
 */
using UnityEngine;

[System.Serializable]
public class collisionLaser : MonoBehaviour
{
    public Transform point2;
    public Transform point2_1;
    public Transform point2_2;
    private int max = 1;
    private RaycastHit hit;
    private bool entrando;

    public virtual void Start (){}

    public virtual void Update (){
        if ( max >0)
        {
            // The || short-circuits, so when the first line hits, the second is not cast and hit
            // holds the first line's collider.
            if ( Physics.Linecast(point2_1.position, point2_2.position, out hit) || Physics.Linecast(transform.position, point2.position, out hit) )
            {
                if ( !entrando && hit.collider.tag == "jugador")
                {
                    characters hitcharacter = ( characters) hit.collider.gameObject.GetComponent( typeof(characters));
                    if ( hitcharacter.IA == control.player)
                    {
                        entrando = true;
                        SendMessageUpwards ("llegarAPunto", SendMessageOptions.DontRequireReceiver);
                        max--;
                    }
                }
            }else
            {
                // Only clears when neither line hits anything, so a player standing in the line
                // cannot retrigger the message.
                entrando = false;
            }
            Debug.DrawLine ( transform.position, point2.position);
            Debug.DrawLine ( point2_1.position, point2_2.position);
        }

    }
}
