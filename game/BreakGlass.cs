using UnityEngine;

public class BreakGlass : MonoBehaviour {
	public GameObject intactGlass;

	// The glass breaks: its intact pane is hidden.
	public void breakGlassfunction(){
		intactGlass.SetActive(false);
	}
}
