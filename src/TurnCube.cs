using UnityEngine;

public class TurnCube : MonoBehaviour
{
    private float propSpeed;

    // Start is called before the first frame update
    void Start()
    {
        // Integer range, so 12 to 23 degrees per second.
        propSpeed = Random.Range(12, 24);
    }


    // Update is called once per frame
    void Update()
    {
        // Turning about three axes at once gives a tumbling motion.
        transform.Rotate(Vector3.forward * Time.deltaTime * propSpeed);
        transform.Rotate(Vector3.up * Time.deltaTime * propSpeed);
        transform.Rotate(Vector3.left * Time.deltaTime * propSpeed);
    }
}
