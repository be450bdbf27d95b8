/*
 * Copies color onto the Image every frame, so animating the field recolours it.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UIColorImage : MonoBehaviour  
{
public Image uitext;
public Color color;

    public virtual void  Update ()
	{
		uitext.color = color;
	}
	
}
