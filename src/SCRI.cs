/*
 * Component whose Start and Update both return at once, doing nothing.
 */
using UnityEngine;
using UnityEngine.UI;
public class SCRI:UnityEngine.MonoBehaviour {
    private void Start() {
        return ;
    }

    private void Update() {
        return ;
    }

}
