/*
 * On Awake, deactivates its GameObject unless the saved chapter is exactly "Chapter 4".
 */
using System;
using UnityEngine;

[System.Serializable]
public class DisableIfNotCH4 : MonoBehaviour {

    public virtual void Awake() {
        if(SavedData.getChapter()!="Chapter 4") gameObject.SetActive(false);
    }
}
