/*
 * MonoBehaviour component whose constructor, Start and Update all do nothing.
 */
using UnityEngine;

public class sFiledExcavation : MonoBehaviour
{
    public sFiledExcavation()
    {
    
    }

    void Start () 
    {
    
    }
	
	void Update () 
    {
    }
}
