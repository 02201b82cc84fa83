/*
 * Destroys its own object on the first left mouse release, so any tap closes it.
 */
using System;
using UnityEngine;

[Serializable]
public class UI_HelpWindow : MonoBehaviour
{
	public virtual  void  Update ()
	{
		if (Input.GetMouseButtonUp(0)) Destroy(gameObject);
	}
}
