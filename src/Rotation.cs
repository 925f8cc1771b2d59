/*
 * Spins the object around its local Y axis at rotateValue degrees per second.
 */
using UnityEngine;
public class Rotation : MonoBehaviour
{
    public float rotateValue;

    void Start()
    {

    }

    void Update()
    {
        gameObject.transform.Rotate(0, rotateValue * Time.deltaTime, 0);
    }
}
