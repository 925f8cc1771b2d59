using UnityEngine;
public class Rotation : MonoBehaviour
{
    public float rotateValue;

    void Start()
    {

    }

    void Update()
    {
        // Scaling by deltaTime makes rotateValue degrees per second, not per frame.
        gameObject.transform.Rotate(transform.rotation.x, rotateValue * Time.deltaTime, transform.rotation.z);
    }
}
