/*
 * Copies the text of the referenced object's TextMesh onto its own TextMesh every frame.
 */
using UnityEngine;

public class TextObjectiveChild : MonoBehaviour
{
	public GameObject go;
    void Start()
    {
        
    }

    void Update()
    {
        if(gameObject.GetComponent<TextMesh>() != null)
        {
            gameObject.GetComponent<TextMesh>().text = go.GetComponent<TextMesh>().text;
        }
    }
}
