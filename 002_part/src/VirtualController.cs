/*
 * The on-screen controls: holds the movement joystick and the change-form, inspect and inventory
 * buttons that game scripts switch and light up.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class VirtualController : MonoBehaviour {
	public VirtualJoystick MovementJoystick;
	public VirtualButton ChangeFormButton;
	public VirtualButton InspectButton;
	public VirtualButton InventoryButton;
}
