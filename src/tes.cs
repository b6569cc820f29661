/*
 * Draws a freehand line with the attached LineRenderer while the left mouse button is held. A
 * press places the first vertex, holding adds one vertex at the cursor every 0.2 seconds, and
 * releasing adds the final point and resets the counter. Every point is placed one unit in front
 * of myCamera.
 */
using UnityEngine;

public class tes : MonoBehaviour {
    private Vector3 pos1;
    private Vector3 pos2;
    private LineRenderer myLineRenderer;
    public Camera myCamera;//二维项目自定义
    private int count = 5;
    /// <summary>
    /// Countdown to the next vertex; it is not reset on press, so a stroke's second vertex can
    /// arrive sooner than 0.2 seconds.
    /// </summary>
    private float time = 0.2f;
	// Use this for initialization
	void Start () {
        myLineRenderer = GetComponent<LineRenderer>();
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0)){
            pos1 = myCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1));
            myLineRenderer.SetVertexCount(1);
            count = 1;
            myLineRenderer.numCornerVertices = 5;
            myLineRenderer.SetPosition(0, pos1);
        }
        if (Input.GetMouseButton(0))
        {
            time -= Time.deltaTime;
            if (time <=0)
            {
                time = 0.2f;
                // count is raised to size the renderer, lowered to address the new last index,
                // then raised again, so it ends equal to the vertex count: 1 after a press, then 2
                // after the first tick with the point at index 1.
                count++;
                Vector3 pos = myCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1));
                myLineRenderer.SetVertexCount(count);
                count--;
                myLineRenderer.SetPosition(count, pos);
                count++;
            }  
          
        }
        if (Input.GetMouseButtonUp(0))
        { 
            count++;
            pos2 = myCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1));
            myLineRenderer.SetVertexCount(count);
            count--;
            myLineRenderer.SetPosition(count, pos2);
            count = 0;
        }
        
    }
}
