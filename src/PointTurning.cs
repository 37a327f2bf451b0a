using System.Collections.Generic;
using UnityEngine;

public class PointTurning : MonoBehaviour
{
    /// <summary>
    /// Branch targets a platform may pick; if null or empty, platforms keep their current target.
    /// </summary>
    [SerializeField] private List<Transform> childrens;

    public List<Transform> Childrens { get => childrens; set => childrens = value; }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
