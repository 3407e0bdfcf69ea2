/*
 * Makes a ghost companion with a lantern follow the player sideways after its dialog ends.
 * dialogFinished records the ghost's position and the player's y, shows the lantern, and turns off
 * a blocker, the dialog and a message. Update eases the ghost toward the player and turns it to
 * face the player. When the player's height changes, stopFollowing undoes each of those changes.
 * Completion is saved only if the dialog's needed item is held.
 */
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class Ch1_scr1_anastasio : TriggerDialogFinished
{
	public GameObject anastasioObject;
	public tk2dAnimatedSprite ghostSprite;
	public GameObject lanternLight;
	private float lantern_zcoord;
	public GameObject blockerObject1;
	public TriggerDialog disableDialog;
	public TriggerBasic disableMsg1;
	public GameObject rememberItemUsed;
	
	private Vector3 anastasio_orig_pos;
	/// <summary>
	/// This is the lerp rate per second. At 60 fps each frame closes about 2/60, roughly 3%, of the
	/// gap.
	/// </summary>
	private int anastasio_speed;
	private float anastasio_ycoord;
	private bool followElena;
	private float elenas_y;
	
	public Ch1_scr1_anastasio() //Class constructor
	{
		anastasio_speed = 2;
	}

	public virtual void Awake()
	{
		lanternLight.SetActive(false);
		lantern_zcoord = lanternLight.transform.position.z;
	}

	public override void dialogFinished()
	{
		followElena = true;
		Player.inputDisabled = false;
		anastasio_ycoord = anastasioObject.transform.position.y;
		anastasio_orig_pos = anastasioObject.transform.position;
		lanternLight.SetActive(true);
		// Any later change of the player's y away from this value ends the following.
		elenas_y = Player.humanFormObject.transform.position.y;
		blockerObject1.SetActive(false);
		disableDialog.triggerExit();
		disableDialog.isActive = false;
		disableMsg1.triggerCollider = TriggerBasic.triggerReactsWith.none;
		// Completion is saved only when disableDialog reports haveNeededItem.
		if (disableDialog.haveNeededItem)
		{
			GetComponent<SavedData>().dispatchEvent("done");
		}
	}

	public virtual void Update()
	{
		if (followElena)
		{
			float newX = Mathf.Lerp(anastasioObject.transform.position.x, Player.humanFormObject.transform.position.x, Time.deltaTime * anastasio_speed);
			Vector3 anastasioPos = anastasioObject.transform.position;
			anastasioPos.x = newX;
			anastasioObject.transform.position = anastasioPos;
			// If the ghost is right of the player, its sprite scale.x is 1 and the lantern eases
			// toward local x -0.468. Otherwise both are mirrored.
			if (anastasioObject.transform.position.x > Player.humanFormObject.transform.position.x)
			{
				Vector3 spriteScale = ghostSprite.scale;
				spriteScale.x = 1;
				ghostSprite.scale = spriteScale;
				float lanternX = Mathf.Lerp(lanternLight.transform.localPosition.x, -0.4680786f, Time.deltaTime * anastasio_speed);
				Vector3 lanternPos = lanternLight.transform.localPosition;
				lanternPos.x = lanternX;
				lanternLight.transform.localPosition = lanternPos;
			}
			else
			{
				Vector3 spriteScale = ghostSprite.scale;
				spriteScale.x = -1;
				ghostSprite.scale = spriteScale;
				float lanternX = Mathf.Lerp(lanternLight.transform.localPosition.x, 0.4680786f, Time.deltaTime * anastasio_speed);
				Vector3 lanternPos = lanternLight.transform.localPosition;
				lanternPos.x = lanternX;
				lanternLight.transform.localPosition = lanternPos;
			}
			// The comparison is exact, so even a tiny vertical move stops the following.
			if (elenas_y != Player.humanFormObject.transform.position.y)
			{
				stopFollowing();
			}
		}
	}

	/// <summary>
	/// Puts the ghost back at the position recorded in dialogFinished and turns the blocker, the
	/// dialog and the human-triggered message back on.
	/// </summary>
	public virtual void stopFollowing()
	{
		followElena = false;
		lanternLight.SetActive(false);
		anastasioObject.transform.position = anastasio_orig_pos;
		blockerObject1.SetActive(true);
		disableDialog.isActive = true;
		disableMsg1.triggerCollider = TriggerBasic.triggerReactsWith.human;
	}
}
