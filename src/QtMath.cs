using DllBasicStruct;
using System;

namespace DllMath
{
    public class QtMath
    {
        /// <summary>
        /// The perpendicular distance from p to the straight line through lineP1 and lineP2.
        /// </summary>
        public static float getDistance(POS lineP1, POS lineP2, POS p)
        {
            float dx = lineP2.posX - lineP1.posX;
            float dy = lineP2.posY - lineP1.posY;
            return Math.Abs(dx * (p.posY - lineP1.posY) - dy * (p.posX - lineP1.posX)) / (float)Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
