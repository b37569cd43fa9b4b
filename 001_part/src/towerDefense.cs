/*
 * Accepts monsters through pushMonster, which forwards them to pushAliado with standby false.
 * pushAliado counts the direct children of the given object into a local value. contarSubOjects is
 * the same direct-children helper used by the battle animation script.
 */
using UnityEngine;

[System.Serializable]
public class TowerDefense : MonoBehaviour
{
    public GameObject enemiPos;
    private GameObject[] aliados;

    public virtual void Start (){}

    public virtual void pushMonster ( GameObject newMonster){
        Debug.Log ( " , ");
        pushAliado ( newMonster, false);
    }

    /// <summary>
    /// Filters GetComponentsInChildren down to Transforms whose parent is the root. A root with
    /// child A, which has child B, yields just [A].
    /// </summary>
    public virtual Transform[] contarSubOjects ( GameObject objeto){
        Component[] children = objeto.GetComponentsInChildren(typeof(Transform));
        int numChildren = children.Length;

        Transform child = null;

        Transform parent = objeto.transform;
        
        Transform[] temp = new Transform[numChildren];
        int count = 0;
        
        for (int iChild = 0; iChild < numChildren; iChild++)
        {
            child = children[iChild] as Transform;
            
            if(child == parent) continue;
            if(child.parent != parent) continue;
            
            temp[count] = child;
            count++;
        }
        
        Transform[] children2 = new Transform[count];
        System.Array.Copy(temp, children2, count);
        
        return children2;
    }

    public virtual void pushAliado ( GameObject newMonster, bool standby){
        // Passing null here would throw inside contarSubOjects.
        var size = contarSubOjects ( newMonster).Length;
    }
    public virtual void Update (){
    }
}
