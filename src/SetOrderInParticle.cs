/*
 * Runs in edit mode too: ticking reset in the inspector sets this particle renderer's sorting
 * order to baseLayerOrder, then clears the flag.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetOrderInParticle : MonoBehaviour {
    public int baseLayerOrder = 0;

    private ParticleSystem particle;
    UIWidget uiWidget = null;

    public bool reset = false;
    public bool set = false;

    void Start () {
	   
	}

    void Update()
    {
        
        if (reset)
        {
            GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = baseLayerOrder;
            reset = false;
        }
    }

}
