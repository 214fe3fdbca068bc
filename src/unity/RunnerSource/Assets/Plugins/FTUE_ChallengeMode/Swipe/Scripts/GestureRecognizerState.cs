/*
 * Lists the possible states of a gesture recognizer, including ended, end-pending and failed.
 */
using UnityEngine;

namespace DigitalRubyShared
{
    public enum GestureRecognizerState
    {
        Possible,
        Began,
        Executing,
        Ended,
        EndPending,
        Failed
    }
}
