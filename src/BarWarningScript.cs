// Script on a missile's warning bar.
using UnityEngine;

public class BarWarningScript : MonoBehaviour {

	public void Destroy() {
		Destroy(gameObject);
	}
}
