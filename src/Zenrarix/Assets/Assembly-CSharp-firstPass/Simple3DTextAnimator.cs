/*
 * A serializable MonoBehaviour that adds nothing to its base class.
 */
using System;
using UnityEngine;

[Serializable]
public class Simple3DTextAnimator : MonoBehaviour
{
}
