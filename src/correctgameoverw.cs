/*
 * Turns on the blur object and disables the game-over Animator, which leaves its animated objects
 * in their current pose.
 */
using UnityEngine;

public class correctgameoverw : MonoBehaviour {
    public GameObject blur;
    public Animator gameoveranim;

    public void setanimefalse() { blur.SetActive(true);gameoveranim.enabled = false; }
}
