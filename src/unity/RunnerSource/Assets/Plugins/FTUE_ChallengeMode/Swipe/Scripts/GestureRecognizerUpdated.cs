/*
 * Delegate signature that receives a gesture recognizer and a collection of its gesture touches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DigitalRubyShared
{
    public delegate void GestureRecognizerUpdated(GestureRecognizer gesture, ICollection<GestureTouch> touches);
}
