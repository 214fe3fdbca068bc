/// <summary>
/// Names the four directions a swipe can go: left, right, up and down.
/// </summary>
public enum SwipeDirection
{
    LEFT,
    RIGHT,
    UP,
    DOWN
}
