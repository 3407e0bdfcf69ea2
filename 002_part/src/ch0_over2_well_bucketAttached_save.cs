/*
 * After a "done" event, and after the base handling, marks the saved string as "y". Loading the
 * state only logs.
 */
using UnityEngine;

[System.Serializable]
public class ch0_over2_well_bucketAttached_save : SavedData {
	
	public override void dispatchEvent( string evt ) {
  		
    	base.dispatchEvent( evt );
		
	    if( evt == "done" ) {
	      this.stringToSave = "y";
	    }

	} //---------------------------------

	public override void loadMyState( string[] arr ) {
		Debug.Log("bucket attached LOADED!!");
	}

}
