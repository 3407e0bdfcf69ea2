/*
 * Marks the creature shown in the tunnel; tunnel2_show_creature moves its sprite.
 */
using UnityEngine;

[System.Serializable]
public class CreatureX : MonoBehaviour {
}
