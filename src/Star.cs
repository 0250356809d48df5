using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Star : MonoBehaviour {

    public float force = 200;
    public float wait = 2;

    // Use this for initialization
    void Start () {
        StartCoroutine(Spin());
    }

    IEnumerator Spin(){
        // Torque is added again every wait seconds for the whole life of the object. A Rigidbody
        // is required.
        while (true){
            GetComponent<Rigidbody>().AddTorque(transform.up * force);
            yield return new WaitForSeconds(wait);
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
}
