/*
 * An empty component: Start and Update do nothing.
 */
using UnityEngine;

public class LightController : MonoBehaviour {

    void Start () {
	
	}
	
	void Update () {

        
	}
}
