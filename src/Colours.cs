using UnityEngine;

public class Colours : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Renderer Renderer = GetComponent<Renderer>();
        // "_Color" is the main colour property of the standard shader.
        Renderer.material.SetColor("_Color", Color.magenta);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
