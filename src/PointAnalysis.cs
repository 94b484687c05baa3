/*
 * Finds the tips of a thin line by counting neighbours. All point coordinates are truncated to
 * ints and put in a set. Then each point's eight surrounding cells are looked up in that set, and
 * a point is kept when exactly one of them is present.
 */
using DllBasicStruct;
using System.Collections.Generic;
using System.Drawing;

namespace DllPointAnalysis
{
    public class PointAnalysis
    {
        /// <summary>
        /// The end points of a one-pixel-wide line: the points of pointList with exactly one of
        /// their 8 neighbours in pointList, in pointList's order.
        /// </summary>
        public static List<POS> getEndPoint(Board board, List<POS> pointList)
        {
            // A set makes each neighbour lookup constant-time instead of a scan of the list;
            // duplicate positions collapse into one entry.
            HashSet<Point> points = new HashSet<Point>();
            for (int i = 0; i < pointList.Count; i++)
            {
                points.Add(new Point((int)pointList[i].posX, (int)pointList[i].posY));
            }

            List<POS> endPointList = new List<POS>();
            for (int i = 0; i < pointList.Count; i++)
            {
                POS p = pointList[i];
                int count = 0;
                for (int dx = -1; dx <= 1; dx++)
                {
                    for (int dy = -1; dy <= 1; dy++)
                    {
                        // Skipping the centre cell stops a point from counting itself as its own
                        // neighbour.
                        if ((dx != 0 || dy != 0) && points.Contains(new Point((int)p.posX + dx, (int)p.posY + dy)))
                        {
                            count++;
                        }
                    }
                }
                // On the bent line, tip (10,10) sees only (11,10), so its count is 1; a middle
                // pixel or the corner (80,10) sees two. A lone pixel (0) and a closed ring (every
                // pixel 2) give no end points.
                if (count == 1)
                {
                    endPointList.Add(p);
                }
            }
            return endPointList;
        }
    }
}
