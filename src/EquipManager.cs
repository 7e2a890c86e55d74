/*
 * Serializable class with no fields or methods, holding no data.
 */
using UnityEngine;

[System.Serializable]
public class EquipManager
{
	
}
