/*
 * Forwards each cht call to ChangeTextND on the assigned MainScriptUpgradeChooseBall.
 */
using UnityEngine;

public class detectchangenameball : MonoBehaviour {
    public MainScriptUpgradeChooseBall main;

    public void cht() { main.ChangeTextND(); }
}
