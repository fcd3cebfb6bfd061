/*
 * Routes real touches, and left-mouse input when no finger is down, into one HandleTouch routine.
 * Positions are converted from screen space to world points with the main camera. Mouse input uses
 * id 10, and press, hold and release map to Began, Moved and Ended.
 */
using UnityEngine;

public class TouchSimulated : MonoBehaviour {

    void Update()
    {
        foreach (Touch touch in Input.touches)
        {
            HandleTouch( touch.fingerId, Camera.main.ScreenToWorldPoint(touch.position), touch.phase );
        }

        // Simulate touch events from mouse events
        if( Input.touchCount == 0 )
        {
            int id = 10;
            // In the frame the button is pressed, GetMouseButton is also true, so HandleTouch gets
            // Began and then Moved in that same frame.
            if( Input.GetMouseButtonDown( 0 ))
            {
                HandleTouch( id, Camera.main.ScreenToWorldPoint( Input.mousePosition ), TouchPhase.Began );
            }

            if( Input.GetMouseButton( 0 ))
            {
                HandleTouch( id, Camera.main.ScreenToWorldPoint( Input.mousePosition ), TouchPhase.Moved);
            }

            if( Input.GetMouseButtonUp( 0 ))
            {
                HandleTouch( id, Camera.main.ScreenToWorldPoint( Input.mousePosition ), TouchPhase.Ended);
            }
        }
    }

    void HandleTouch( int touchFingerId, Vector3 touchPosition, TouchPhase touchPhase )
    {
        // Only Began and Ended are logged; Stationary and Canceled touches match no case and do
        // nothing.
        switch( touchPhase )
        {
            case TouchPhase.Began:
			Debug.Log( "begin touch" );
            break;

            case TouchPhase.Moved:
            break;

            case TouchPhase.Ended:
            Debug.Log( "end touch" );
            break;
        }
    }
}
