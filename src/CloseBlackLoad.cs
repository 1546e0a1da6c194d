/*
 * Hides the assigned loading canvas whenever closeit is called.
 */
using UnityEngine;

public class CloseBlackLoad : MonoBehaviour {
    public GameObject CanvasLoadBlack;

   public void closeit(){ CanvasLoadBlack.SetActive(false);}
}
