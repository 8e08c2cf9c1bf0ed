/*
 * Each frame, unless a replay or reset is pending, draws a two-point aim line from the cannon
 * toward the mouse.
 */
using UnityEngine;

public class CannonAim : MonoBehaviour
{

    private Vector3 mousePos;
    LineRenderer lineRenderer;

    // Start is called before the first frame update
    void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameOverBottom.waitingOnReplay && !GameOverBottom.waitingForReset)
        {
            mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePos.z = 0;

            Vector3 direction = mousePos - transform.position;
            // Normalizing, then scaling, fixes the line's length at 1.4 world units wherever the
            // mouse is.
            Vector3 fireDirection = direction.normalized * 1.4f;
            fireDirection += transform.position;

            lineRenderer.SetPosition(0, transform.position);
            lineRenderer.SetPosition(1, fireDirection);
        }
        
    }
}
