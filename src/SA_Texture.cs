/*
 * Copies the renderer's material in Awake so that setting texture changes this copy, not the
 * material it came from.
 */
using UnityEngine;

public class SA_Texture : MonoBehaviour {


	private void Awake() {
		GetComponent<Renderer>().material = new Material(GetComponent<Renderer>().material);
	}

	public Texture texture {
		get {
			return GetComponent<Renderer>().material.mainTexture;
		}
		set {
			GetComponent<Renderer>().material.mainTexture = value;
		}
	}
}
