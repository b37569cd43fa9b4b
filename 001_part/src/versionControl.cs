/*
 * On the first run outside the web player, grants 100 gold and records the "gv" key so the grant
 * never repeats.
 */
using UnityEngine;

[System.Serializable]
public class VersionControl : MonoBehaviour
{
    public virtual void Start (){
        if ( !webplayer.navegadorWeb && !PlayerPrefs.HasKey("gv"))
        {
            PlayerPrefs.SetInt("gv",100);
            areaPropiedades.addGold ( 100);
        }
    }
}
