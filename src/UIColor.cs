/*
 * Copies color onto the Text every frame, so animating the field recolours the label.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UIColor : MonoBehaviour  
{
public Text uitext;
public Color color;

    public virtual void  Update ()
	{
		uitext.color = color;
	}
	
}
