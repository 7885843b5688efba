/*
 * Randomly shifts the object's start position once, by −10..10 in x and −5..4 in y.
 */
using UnityEngine;

public class startingObject : MonoBehaviour {


    void Awake()
    {
        this.transform.position = new Vector3(this.transform.position.x + Random.Range(-10f, 10f), this.transform.position.y + Random.Range(-5f, 4f), this.transform.position.z);
    }
}
