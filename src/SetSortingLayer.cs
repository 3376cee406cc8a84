/*
 * On Awake, also in the editor, assigns LayerId and then LayerName to this object's renderer
 * sorting layer.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetSortingLayer : MonoBehaviour {

	[SerializeField]
	public string LayerName = "";

	[SerializeField]
	public int LayerId = 0;

	void Awake () 
    {
        gameObject.GetComponent<Renderer>().sortingLayerID = LayerId;
        gameObject.GetComponent<Renderer>().sortingLayerName = LayerName;
	}
}
