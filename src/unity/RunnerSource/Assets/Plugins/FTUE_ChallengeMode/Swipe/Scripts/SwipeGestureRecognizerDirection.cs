/*
 * Names four single swipe directions plus an extra Any value.
 */
using UnityEngine;

namespace DigitalRubyShared
{
    public enum SwipeGestureRecognizerDirection
    {
        Left,
        Right,
        Down,
        Up,
        Any
    }
}
