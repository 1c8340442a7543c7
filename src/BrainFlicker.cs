using UnityEngine;

public class BrainFlicker : MonoBehaviour
{
    public Color startCol;
    public Color newCol;
    public MeshRenderer Renderer;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {    
        // With a range of 0.5 the colour only reaches halfway to newCol, and each sweep takes two
        // seconds.
        Renderer.material.color = Color.Lerp(startCol, newCol, Mathf.PingPong(Time.time/4,0.5f));
    }
}
