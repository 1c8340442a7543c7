using UnityEngine;

public class BrainColor : MonoBehaviour
{
    private PlayerController playerScript;

    // Start is called before the first frame update
    void Start()
    {
        // Needs a scene object named exactly "Player" carrying a PlayerController.
        playerScript = GameObject.Find("Player").GetComponent<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        Renderer rend = GetComponent<Renderer>();
        
        // Red while the boost from an energy pickup is running, yellow otherwise.
        if(playerScript.brainState)
        {
            rend.material.SetColor("_Color", Color.red);
        } else {
            rend.material.SetColor("_Color", Color.yellow);
        }
    }
}
