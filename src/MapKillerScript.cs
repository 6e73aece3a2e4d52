using UnityEngine;

public class MapKillerScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Removing a chunk frees a slot in MapControlScript.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // Only objects tagged "Map" are counted and removed.
        if (other.tag == "Map")
        {
            MapControlScript.action.mapCount--;
            Destroy(other.gameObject);
        }
    }
}
