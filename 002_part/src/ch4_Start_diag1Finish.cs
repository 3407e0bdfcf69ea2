/*
 * When the dialog ends, the linked Elena sequence continues with elenaAction2.
 */
using UnityEngine;
 
[System.Serializable]
public class ch4_Start_diag1Finish : TriggerDialogFinished {
	public ch0_over2_elena_start backToAni;
 	
	public override void dialogFinished(){
		backToAni.elenaAction2();
	}	 

}
