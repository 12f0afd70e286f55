using UnityEngine;

public class scaledown : MonoBehaviour {


	// Use this for initialization
	void Start () {

		// Includes inactive children, so icons hidden at start are shrunk too; runs once, so
		// re-enabling this component does not shrink them again.
		InventoryItem[] icons = GetComponentsInChildren<InventoryItem>(true);
		foreach (InventoryItem item in icons)
		{
			// Divides x and y only, e.g. a scale of 2.13 becomes 1; z is kept.
			item.transform.localScale = new Vector3(item.transform.localScale.x/2.13f, item.transform.localScale.y/2.13f, item.transform.localScale.z);
			item.GetComponent<BoxCollider>().size = new Vector3(40,40,item.GetComponent<BoxCollider>().size.z);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
