/*
 * Makes a player entering this trigger run MonsterAttack on the parent's SuperMonstor.
 */
using UnityEngine;

public class SuperMonstorTriggle : MonoBehaviour {
    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            transform.parent.GetComponent<SuperMonstor>().MonsterAttack();
        }
    }
}
