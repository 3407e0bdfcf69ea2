/*
 * Sets up the well's triggers from saved values and inventory. LateStart picks one of three states
 * (finished, bucket attached, or no bucket) and toggles the bucket sprite, messages, well entry
 * and attach trigger to match. It runs once on the first Update. It runs again when useDoor
 * attaches the bucket, which also sends "done" to this object's SavedData component.
 */
using UnityEngine;

[System.Serializable]
public class ch0_over2_well_bucketAttached : TriggerDoorUse {

	public GameObject bucketVisible;
	public TriggerMessage noBucketMsgs;
	public TriggerDoor attachBucketTrigg;
	public TriggerChangeScene enterWell;
	public ch0_over2_mansionDialog mansionGhostDialog;

	public TriggerChangeScene mansionEnterTrigg;
	public TriggerNote wellFinishedNote;
	public TriggerMessage chapter4Locked;
	private bool bucketJustAttached = false;
	private bool started = false;

	public override void useDoor(){
		useDoor(false);
	}

	//************************************************
	public virtual void useDoor( bool forced ){
		Debug.Log("Bucket attached"+forced);
		bucketVisible.SetActive(true);
		
		this.GetComponent<SavedData>().dispatchEvent( "done" );
		bucketJustAttached = true; 
		// A forced call only marks the bucket as attached; the trigger state is not reapplied
		// here.
		if( ! forced ){
			LateStart();
		}
	}

	public virtual void LateStart(){

		//----------------------------------
		if( SavedData.getSavedValue( 236 )[0] != "NA" ){ //**WHAT AFTER FINISH*
   		 
			//play note
			if( wellFinishedNote.isActive ){
				wellFinishedNote.activateTrigger();
			}	  
                 // In Chapter 4 the locked message is enabled instead of the mansion entry.
                 if(SavedData.getChapter( ) == "Chapter 4" ) {
                   chapter4Locked.isActive = true;
                 } else {
                 mansionEnterTrigg.isActive = true;
                 }
			mansionGhostDialog.isActive = false;
			
			bucketVisible.SetActive(true);
			noBucketMsgs.isActive = false;
			enterWell.isActive = false;
			attachBucketTrigg.isActive = false;		
		//----------------------------------
		} else if( SavedData.getSavedValue( 233 )[0] != "NA" ||
			bucketJustAttached ){

			bucketVisible.SetActive(true);

			// While saved key 156 is "NA" the inspect message stays. Otherwise entering the well
			// needs FLYINGHAWK, and without it the well entry is left as it was.
			if( SavedData.getSavedValue( 156 )[0] == "NA" ){
				noBucketMsgs.isActive = true;
				noBucketMsgs.triggerMessage = "INSPECT_OVERWORLD_WELL_YES_BUCKET_NO_DIG_INSPECTED";
			}else if( Inventory.getInvItem( ""+ItemPickup.itemType.FLYINGHAWK, true ) ){
				enterWell.isActive = true;
				noBucketMsgs.isActive = false;
			} 
			attachBucketTrigg.isActive = false;			

		//----------------------------------
		}else{
			noBucketMsgs.isActive = true; 
			attachBucketTrigg.isActive = false;	  
			if( SavedData.getSavedValue( 156 )[0] != "NA" ){ //DO MESSAGE
				noBucketMsgs.triggerMessage = "INSPECT_OVERWORLD_WELL_NO_BUCKET_YES_DIG_INSPECTED";
				noBucketMsgs.Start();
			}
			// Checked last, so holding BUCKET overrides the message set above and enables
			// attaching.
			if( Inventory.getInvItem( ""+ItemPickup.itemType.BUCKET, true ) ){
				noBucketMsgs.isActive = false;
				attachBucketTrigg.isActive = true;			
			}
		}
	}

	//************************************************
	//Dummy delay
	public virtual void Update () {
    	if( ! started ){
			started = true;
			LateStart();
	     }
	} //---------------------------------------------

}
