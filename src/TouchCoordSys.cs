/*
 * Eight ways to express a touch position: relative to the screen or to a local area, each in
 * pixels, normalized units, centimetres or inches.
 */
using UnityEngine;


public enum TouchCoordSys{
    SCREEN_PX,
    SCREEN_NORMALIZED,
    SCREEN_CM,
    SCREEN_INCH,
    LOCAL_PX,
    LOCAL_NORMALIZED,
    LOCAL_CM,
    LOCAL_INCH
}
