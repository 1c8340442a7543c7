using UnityEngine;

public class RotateCamera : MonoBehaviour
{
    public GameObject player;
    private float speed = 200f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        float horizontalInput = Input.GetAxis("Horizontal");
        transform.Rotate(Vector3.up, horizontalInput * speed * Time.deltaTime);
        // The pivot follows the player's position but keeps its own rotation.
        transform.position = player.transform.position;
    }
}
