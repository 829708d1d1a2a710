/*
 * Serializable entry describing one particle effect: its texts, prefab, position, rotation and
 * weapon flag.
 */
using UnityEngine;

[System.Serializable]
public class ParticleExamples {
	public string title;
	[TextArea]
	public string description;
	public bool isWeaponEffect;
	
	public GameObject particleSystemGO;
	
	public Vector3 particlePosition;
	
	public Vector3 particleRotation;
}
