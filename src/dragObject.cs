using UnityEngine;

public class dragObject:MonoBehaviour
{
    void Start()
    {
        
    }


    void Update()
    {
       
    }

    void OnMouseDrag()
    {
        //keep track of the mouse position
        var mousePosition = Input.mousePosition;

        //convert the mouse position to world space and update the GameObjects position 
        mousePosition.z = Mathf.Abs(Camera.main.transform.position.z);
        var objPosition = Camera.main.ScreenToWorldPoint(mousePosition);
        // Only x and y follow the mouse; the object keeps its own depth.
        transform.position = new Vector3(objPosition.x, objPosition.y, transform.position.z);
    }
}
