/*
 * Turns left mouse or touch presses into game input. A press in the Start state starts the game,
 * and a second press within delay seconds of the first counts as a double click. A release during
 * play is classified as a swipe and forwarded to PlayerScript. Update drives the double-click
 * window through oneClick and timer_for_double_click.
 */
using UnityEngine;

public class SwipeControl : MonoBehaviour
{
    public float maxTimeToConsiderSwipe = 1;
    public float minDistanceToConsiderSwipe = 0.5f;
    public bool oneClick = false;
    float touchStartingTime;
    float touchEndingTime;
    Vector2 touchStartingPos;
    Vector2 touchEndingPos;
    /// <summary>
    /// Holds the Time.time of the latest press, not a duration; it is compared with delay to close
    /// the double-click window.
    /// </summary>
    public float timer_for_double_click = 1f;
    public float delay = 0.3f;
    void Start () 
    {
    
    }
	
	
	void Update () 
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (oneClick == false)
            {
                oneClick = true;
                timer_for_double_click = Time.time;
                OnMouseDown1();
            }
            else
            {
                // The second press records no new start position, so a release after a double
                // click is measured from the first press.
                oneClick = false;
                timer_for_double_click = Time.time;
                onMouseDoubleClick();
            }
          

        }else if (Input.GetMouseButtonUp(0))
        {
              OnMouseUp1();
        }

        // With delay 0.3, a press at 2.0 s clears oneClick once time passes 2.3 s, so a press at
        // 2.4 s counts as a new first press.
        if (oneClick && (Time.time - timer_for_double_click) > delay)
        {
            oneClick = false;
        }
    }

    void OnMouseDown1()
    {
        if (Game.gameState == Game.GameState.Start)
        {
            GameManager.instance.StartGame();
        }

        // Outside play, oneClick is cleared so the next press is not taken as a double click, and
        // both positions are set to the press point.
        if (Game.gameState != Game.GameState.Playing)
        {
            oneClick = false;
            touchStartingTime = Time.time;
            touchStartingPos = Input.mousePosition;
            touchEndingPos = Input.mousePosition;
            return;
        }
        touchStartingTime = Time.time;
        touchStartingPos = Input.mousePosition;
    }

    void onMouseDoubleClick()
    {
        if (Game.gameState != Game.GameState.Playing)
        {
            return;
        }
            PlayerScript.instance.DoubleClicked();
    }

    void OnMouseUp1()
    {

        if (Game.gameState != Game.GameState.Playing)
        {
            return;
        }
        touchEndingPos = Input.mousePosition;
        touchEndingTime = Time.time;

        float swipeDist = Vector2.Distance(touchStartingPos, touchEndingPos);
        // Drags shorter than 20 screen pixels are not treated as swipes.
        if (swipeDist < 20f)
        {
            return;
        }
        float touchTimeTaken = touchEndingTime - touchStartingTime;
        Vector2 dir = touchEndingPos - touchStartingPos;
        // The angle is measured from the leftward direction and always lies between 0 and 180, so
        // the y comparison below tells up from down. A drag of (200, 20) is near 174 degrees and
        // goes Right; a drag of (10, -150) is near 94 degrees with falling y and goes Down.
        float angle = Vector2.Angle(dir, -Vector2.right);
        if (touchEndingPos.y > touchStartingPos.y)
        {
            if (angle >= 0 && angle < 45)
            {
                Swiped(SwipeDirection.Left);  
            }
            else if (angle >= 45 && angle < 135)
            {
                Swiped(SwipeDirection.Up);
            }
            else if (angle >= 135 && angle <= 180)
            {
                Swiped(SwipeDirection.Right);
            }
            else
            {
                Debug.LogError(angle);
            }
        }
        else
        {
            if (angle >= 0 && angle < 45)
            {
                Swiped(SwipeDirection.Left);
            }
            else if (angle >= 45 && angle < 135)
            {
                Swiped(SwipeDirection.Down);
            }
            else if (angle >= 135 && angle <= 180)
            {
                Swiped(SwipeDirection.Right);
            }
            else
            {
                Debug.LogError(angle);
            }
        }
    }
    void Swiped(SwipeDirection swipedDirection)
    {
        print(swipedDirection);
        switch (swipedDirection)
        {
            case SwipeDirection.Up:
                PlayerScript.instance.UpSwiped();
                break;
            case SwipeDirection.Right:
                PlayerScript.instance.RightSwiped();
                break;
            case SwipeDirection.Left:
                PlayerScript.instance.LeftSwiped();
                break;
            case SwipeDirection.Down:
                PlayerScript.instance.DownSwiped();
                break;
        }
    }
}
