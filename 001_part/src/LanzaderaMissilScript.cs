/*
 * Spawns one copy of the misil prefab at the position and rotation of each direct child of this
 * object. It sends each copy the damage through a ponerDamage message, then plays sound once at
 * this object's position. The children are gathered again on every call, so launch points added or
 * removed at runtime are used.
 */
using System;
[Serializable]
public class LanzaderaMissilScript : UnityEngine.MonoBehaviour 
{
    public UnityEngine.Transform[] posiciones;
    public UnityEngine.GameObject misil;
    public int damage;
    public UnityEngine.AudioClip sound;
    public LanzaderaMissilScript() {}

    public void LanzarMisiles(int _damage)
    {
        damage = _damage;
        posiciones = contarSubOjects(gameObject);
        for (int i = 0; i < posiciones.Length; i++)
        {
            UnityEngine.GameObject misi = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(misil, posiciones[i].position, posiciones[i].rotation);
            misi.SendMessage("ponerDamage", _damage, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
        UnityEngine.AudioSource.PlayClipAtPoint(sound, transform.position);
    }
    /// <summary>
    /// GetComponentsInChildren also returns this object's own Transform and deeper descendants, so
    /// only transforms whose parent is this object are kept. temp is sized for the worst case and
    /// then copied down: 5 transforms with 3 direct children give a 3-element array.
    /// </summary>
    public UnityEngine.Transform[] contarSubOjects(UnityEngine.GameObject objeto)
    {
        UnityEngine.Component[] trans = objeto.GetComponentsInChildren(typeof(UnityEngine.Transform));
		var j = trans.Length;
        UnityEngine.Transform t = null;
        UnityEngine.Transform me = objeto.transform;
		UnityEngine.Transform[] temp = new UnityEngine.Transform[j];
        var tempSize = 0;
		for (int i = 0; i < j; i++)
        {
            t = trans[i] as UnityEngine.Transform;
            if (t == me)
            {
                continue;
            }
            if (t.parent != me)
            {
                continue;
            }
            temp[tempSize] = t;
            tempSize += 1;
        }
		UnityEngine.Transform[] hijosTotales = new UnityEngine.Transform[tempSize];
        Array.Copy(temp, hijosTotales, tempSize);
        return hijosTotales;
    }
}
