using UnityEngine;

public class Cube : MonoBehaviour
{
    public GameObject objectPrefab;
    public MeshRenderer Renderer;
    public Vector3 cubePos;

    private float cubeScale;

    private float r;
    private float g;
    private float b;
    private float a;

    private float speed;

    private Color startCol;
    private Color newCol;


    // Start is called before the first frame update
    void Start()
    {
        transform.position = cubePos;

        // Random.Range with int arguments excludes the maximum, so the scale is a whole number
        // from 1 to 4.
        cubeScale = Random.Range(1,5);
        transform.localScale = Vector3.one*cubeScale;

        startCol.r = Random.Range(0.2f,1f);
        startCol.g = Random.Range(0.2f,1f);
        startCol.b = Random.Range(0.2f,1f);
        startCol.a = Random.Range(0.2f,1f);

        newCol.r = Random.Range(0.2f,1f);
        newCol.g = Random.Range(0.2f,1f);
        newCol.b = Random.Range(0.2f,1f);
        newCol.a = Random.Range(0.2f,1f);

        // Degrees per second about X; the Y and Z axes turn at a third and a half of this rate.
        speed = Random.Range(5f,100f);
    }

    // Update is called once per frame
    void Update()
    {    
        // PingPong runs 0 to 1 and back, so one full colour cycle takes four seconds.
        Renderer.material.color = Color.Lerp(startCol, newCol, Mathf.PingPong(Time.time/2,1f));
        transform.Rotate(speed*Time.deltaTime,speed/3*Time.deltaTime,speed/2*Time.deltaTime);

        if(Input.GetKeyDown(KeyCode.Space))
        {
            Destroy(gameObject);
            // Spawn now: destroying this cube would cancel a pending Invoke. A fresh cube appears at
            // the origin.
            SpawnObject();
        } 
    }

    void SpawnObject()
    {
        Vector3 cubePos = new Vector3(0, 0, 0);

        Instantiate(objectPrefab, cubePos, objectPrefab.transform.rotation);
    }


}
