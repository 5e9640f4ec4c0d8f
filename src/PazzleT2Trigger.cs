/*
 * While a collider with the matching name overlaps this trigger, one PazzleT2 flag stays set; k
 * picks the array and i the index in it.
 */
using UnityEngine;

public class PazzleT2Trigger : MonoBehaviour {

    public GameObject Pazzle;
    public string Name;
    public int i;
    public int k;

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only the name is compared. A k outside 1 to 4 changes nothing, and with the default
        // two-element arrays i must be 0 or 1.
        if (other.name == Name)
        {
            if(k == 1)
            Pazzle.GetComponent<PazzleT2>()._1[i] = true;
            if (k == 2)
                Pazzle.GetComponent<PazzleT2>()._2[i] = true;
            if (k == 3)
                Pazzle.GetComponent<PazzleT2>()._3[i] = true;
            if (k == 4)
                Pazzle.GetComponent<PazzleT2>()._4[i] = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == Name)
        {
            if (k == 1)
                Pazzle.GetComponent<PazzleT2>()._1[i] = false;
            if (k == 2)
                Pazzle.GetComponent<PazzleT2>()._2[i] = false;
            if (k == 3)
                Pazzle.GetComponent<PazzleT2>()._3[i] = false;
            if (k == 4)
                Pazzle.GetComponent<PazzleT2>()._4[i] = false;
        }
    }
}
