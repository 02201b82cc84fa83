/*
 * A pressable quad. IsPressed accepts a world point within half the lossy scale of the button's
 * centre, edges included, and only while the object is active in the hierarchy and its renderer is
 * enabled. SwapTextures exchanges the shown texture with secondTexture.
 */
using System;
using UnityEngine;

[Serializable]
public class UI_Button : MonoBehaviour
{
	public  Texture secondTexture;

	public virtual  bool  IsPressed ( Vector3 pos  )
	{
		Vector3 center = transform.position;
		Vector3 size = transform.lossyScale;
		
		return gameObject.activeInHierarchy && GetMeshRenderer().enabled
			&& Math.Abs(pos.x - center.x) <= size.x / 2 && Math.Abs(pos.y - center.y) <= size.y / 2;
	}
	
	
	public virtual  MeshRenderer  GetMeshRenderer ()
	{
		return (MeshRenderer)GetComponent(typeof(MeshRenderer));
	}
	
	
	public virtual  void  SwapTextures ()
	{
		Texture texture = GetMeshRenderer().material.mainTexture;
		GetMeshRenderer().material.mainTexture = secondTexture;
		secondTexture = texture;
	}
}
