using UnityEngine; 
using UnityEngine.UI;

/// <summary>
/// Class to store all finger information
/// </summary>
public class Finger
{
    /// <summary>
    /// Plain data holder: every field is public, and nothing in this class fills or checks it.
    /// </summary>
    public int fingerIndex;
    public int touchCount;
    // The position where a touch begins
	public Vector2 startPosition;
    public Vector2 complexStartPosition;
    public Vector2 position;
    public Vector2 deltaPosition;
    public Vector2 oldPosition; 
    public int tapCount;
    public float deltaTime;
    public TouchPhase phase;
    public EasyTouch.GestureType gesture;
    public GameObject pickedObject;
}
