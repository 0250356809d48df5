using System;
using UnityEngine;

public class BookTransistion : MonoBehaviour {

    public float time = 0.5f;

    // The book opens from a flat page each time it is turned on.
    void OnEnable () {
        transform.localScale = new Vector3(0, 1, 1);
        LeanTween.scale(gameObject, Vector3.one, time);
    }

    public void Close(Action onClosed){
        LeanTween.scale(gameObject, new Vector3(0, 1, 1), time).setOnComplete(onClosed);
    }
}
