/*
 * Extension method that maps AdOrientation to the integer the Android side expects: Vertical gives
 * 1, Horizontal gives 2, and any other value throws NotSupportedException.
 */
using System;

namespace ByteDance.Union
{
    internal static class AdOrientationAndroid
    {
        public static int ToAndroid(this AdOrientation orientation)
        {
            switch (orientation)
            {
                case AdOrientation.Vertical:
                    return 1;

                case AdOrientation.Horizontal:
                    return 2;

                default:
                    throw new NotSupportedException($"Unknown AdOrientation:{orientation}");
            }
        }
    }
}
