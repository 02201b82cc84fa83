/*
 * A serializable MonoBehaviour that declares no members of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemySpawner : MonoBehaviour
{
}
