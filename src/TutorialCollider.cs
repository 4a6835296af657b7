/*
 * Advances the tutorial to step two the first time an object on layer 8 enters this trigger, then
 * destroys itself so it fires only once.
 */
using UnityEngine;

public class TutorialCollider : MonoBehaviour {

    public Tutorial t;

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer == 8)
        {
            t.Step2();
            Destroy(gameObject);
        }
    }
}
