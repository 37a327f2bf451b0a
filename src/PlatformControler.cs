/*
 * Moves a platform toward TranformTarget on each physics step while it is not being dragged. A
 * PointTurner trigger picks a random next target from that object's PointTurning list. A Hamper
 * trigger deactivates the platform. A PointExit trigger deactivates it and adds its points and
 * damage to Levelmanager. Mouse down stores the offset from the cursor to the root, dragging moves
 * the root, and release puts the platform back at its saved position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlatformControler : MonoBehaviour
{
    [SerializeField] Transform point;
    private Vector3 handleToOriginVector;
    public bool isDragging;
    private Vector3 lastPosition;
    [SerializeField] private float speed = 1f;
    public Transform TranformTarget { get; set; }
    [SerializeField] private int points = 30;
    [SerializeField] private int damage = 30;



    // Start is called before the first frame update
    void Start()
    {
        // Speed is copied once at start, so later rises in Levelmanager.Speed only reach platforms
        // spawned afterwards.
        speed = Levelmanager.Instance.Speed;
    }
    void Awake()
    {

    }


    // Update is called once per frame
    void Update()
    {
    }
    private void FixedUpdate()
    {
        if (!isDragging)
        {
            // TranformTarget must be set before the first physics step.
            transform.position = Vector2.MoveTowards(transform.position, TranformTarget.position, speed);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "PointTurner")
        {
            
            if (!isDragging)
            {
                if (collision != null)
                {
                    List<Transform> childrens = collision.gameObject.GetComponent<PointTurning>().Childrens;
                    if (childrens != null && childrens.Count != 0)
                    {
                        // The int overload of Random.Range excludes its maximum, so with 3
                        // children numberTurn is 0, 1 or 2.
                        int numberTurn = Random.Range(0, childrens.Count);
                        if (numberTurn < childrens.Count)
                        {
                            TranformTarget = childrens[numberTurn].transform;
                        }
                        else
                        {
                            TranformTarget = childrens[childrens.Count - 1].transform;
                        }
                    }
                }
            }
        }
        else if (collision.tag == "Hamper")
        {
            gameObject.SetActive(false);
        }
        else if (collision.tag == "PointExit")
        {
            gameObject.SetActive(false);

            Levelmanager.Instance.Score += points;
            Levelmanager.Instance.Damage+=damage ;
        }
    }

    private void OnMouseDown()
    {
        handleToOriginVector = transform.root.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
        isDragging = true;
        lastPosition = transform.position;
    }
    private void OnMouseDrag()
    {
        transform.root.position = Camera.main.ScreenToWorldPoint(Input.mousePosition) + handleToOriginVector;
    }
    private void OnMouseUp()
    {
        isDragging = false;
        GetComponent<Transform>().position = lastPosition;
    }

}
