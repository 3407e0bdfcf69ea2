/*
 * On Start, asks the current LevelLoader to open the menu; when no LevelLoader exists it only logs
 * a message.
 */
using System;
using UnityEngine;

[System.Serializable]
public class open_main_menu : MonoBehaviour {

    public virtual void Start() {
		if(LevelLoader.Current) LevelLoader.Current.OpenMenu(); 
		else Debug.Log(":GAME I would load Main Menu now, but it's not present in the scene.");
    }
}
