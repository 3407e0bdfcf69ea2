/*
 * Describes one inventory item whose text keys and sprite names all derive from its id; for
 * example, id Key gives INV_ITEM_Key_NAME and InvItemKey_small. drawMe puts the small sprite on a
 * slot object.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class InventorySlot
{
	public string slotID; 
	public string detailsTxt;
	public string itemName;
	public string spriteSmall;
	public string spriteBig;
	
	public InventorySlot (string id) { 
		slotID = id; 
		itemName = "INV_ITEM_"+id + "_NAME";
		detailsTxt = "INV_ITEM_"+id + "_DETAILS";
		spriteSmall = "InvItem"+id + "_small";
		spriteBig = "InvItem"+id + "_big";
	}

	public virtual void drawMe(GameObject grphxSlot) {
		var tk2d = grphxSlot.GetComponent<tk2dSprite>(); 
		tk2d.SetSprite(spriteSmall);
	}
}
