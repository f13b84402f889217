/*
 * Only exposes a public speed field (default 0.00015); Start is empty.
 */
using UnityEngine;

public class Speed : MonoBehaviour {
    public float speed = .00015f;
    void Start () {
	
	}



}
