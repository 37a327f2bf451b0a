/*
 * Moves a 2D object toward a target transform on each physics step and lets the mouse drag it. Any
 * trigger or collision makes the touched object's first child the new target.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class BallControler : MonoBehaviour
{
    [SerializeField] Transform point;
    int pointIndex;
    Transform tranform;
    [SerializeField] private float speed = 1f;
    private float maxPointDistance = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        tranform = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
    }
    private void FixedUpdate()
    {
        // Each physics step moves the object up to speed world units, not scaled by time.
        // MoveTowards stops at the target without overshooting.
        transform.position = Vector2.MoveTowards(tranform.position, point.position, speed);
    }
    private void OnMouseDrag()
    {
        Vector3 newPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        newPos.z = 0;
        transform.position = newPos;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // GetChild(0) throws if the touched object has no children.
        point = collision.transform.GetChild(0);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        point = collision.transform.GetChild(0);
    }
}
