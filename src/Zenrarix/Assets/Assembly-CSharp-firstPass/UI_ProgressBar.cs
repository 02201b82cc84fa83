/*
 * Draws an integer value as a bar whose width grows from a fixed left edge, one starting width per
 * unit. Start caches the starting scale, position and texture tiling. SetValue resizes and
 * repositions the bar and, when tiled, repeats the texture once per unit.
 */
using System;
using UnityEngine;

[Serializable]
public class UI_ProgressBar : MonoBehaviour
{
	public  UI_ProgressBar ()
	{
		tiled = true;
	}
	
	public  int currentValue;
	public  int maxValue;
	public  bool tiled;
	
	private  MeshRenderer meshRenderer;
	private  Vector3 initialScale;
	private  Vector3 initialPosition;
	private  Vector2 initialTextureScale;

	
	public virtual  void  Start ()
	{
		meshRenderer = (MeshRenderer)gameObject.GetComponent(typeof(MeshRenderer));
		initialScale = transform.localScale;
		initialPosition = transform.localPosition;
		initialTextureScale = meshRenderer.material.mainTextureScale;
		
		SetValue(currentValue);
	}
	
	
	public virtual  void  SetInitialPosition ( Vector3 newInitialPosition  )
	{
		initialPosition = newInitialPosition;	
	}


	public virtual  void  SetValue ( int newValue  )
	{
		// Values above maxValue are ignored, and an unchanged value does nothing. For example,
		// starting width 0.4 at x 0 with value 3 gives width 1.2 at x 0.4, which keeps the left
		// edge at -0.2.
		if (newValue <= maxValue)
        {
	        if (currentValue != newValue)
	        {			
				currentValue = newValue;
				
				if (tiled) meshRenderer.material.mainTextureScale = new Vector2(initialTextureScale.x * currentValue, meshRenderer.material.mainTextureScale.y);
				else meshRenderer.material.mainTextureScale = new Vector2(initialTextureScale.x, meshRenderer.material.mainTextureScale.y);
												
				transform.localScale = new Vector3(currentValue * initialScale.x, transform.localScale.y, transform.localScale.z);
				transform.localPosition = new Vector3(initialPosition.x - initialScale.x / 2 + transform.localScale.x / 2, transform.localPosition.y, transform.localPosition.z);
	        }
	     }
	}
	
	
	public virtual  void  Main () {}


}
