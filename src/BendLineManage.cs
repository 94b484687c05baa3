/*
 * Splits a point block recursively at the point that QtMath.getDistance rates farthest from the
 * chord between the block's first two end points, and writes debug images. splitBlockByMaxPoint
 * gets end points from PointAnalysis.getEndPoint and asks getMaxPoint for the farthest point. It
 * cuts the block into two sub-blocks with BlockAnalysis.getSubBlock_GridLine, one from each end
 * point to that point, and recurses on both while the distance exceeds 5. The drawLineAndPoint
 * overloads stand apart: each draws points and markers on a copy of a background bitmap and saves
 * it as a JPEG.
 */
using DllBasicStruct;
using DllBlockAnalysis;
using DllMath;
using DllPointAnalysis;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace DllBendLineManage
{
    public class BendLineManage
    {
       
        /// <summary>
        /// Each point becomes a 1-pixel red rectangle, p1 and p2 green 4x4 squares, p3 a blue one,
        /// and the distance is written at the top left. The path is plain concatenation, so
        /// debugDir needs its trailing separator, and the GUID keeps repeated calls with the same
        /// id from overwriting each other.
        /// </summary>
        public static void drawLineAndPoint(Bitmap back, List<POS> pointList, POS p1, POS p2, POS p3, int id, float distance, string debugDir)
        {
           // Drawing goes onto a new bitmap, so the caller's background is not drawn on.
           Bitmap img = new Bitmap(back);

            Graphics g1 = Graphics.FromImage(img);
            SolidBrush redBrush = new SolidBrush(Color.Red);
            Pen redPen = new Pen(redBrush);
            SolidBrush greenBrush = new SolidBrush(Color.Green);
            Pen greenPen = new Pen(greenBrush);
            SolidBrush blueBrush = new SolidBrush(Color.Blue);
            Pen bluePen = new Pen(blueBrush);

            Font font = new Font("宋体", 16);
            g1.DrawString(distance.ToString(), font, redBrush, 1, 1);
            for (int i = 0; i < pointList.Count;i++ )
            {
                POS p = pointList[i];
                g1.DrawRectangle(redPen, new Rectangle((int)p.posX, (int)p.posY, 1, 1)); 
            }
            g1.DrawRectangle(greenPen, new Rectangle((int)p1.posX, (int)p1.posY, 4, 4));
            g1.DrawRectangle(greenPen, new Rectangle((int)p2.posX, (int)p2.posY, 4, 4));
            g1.DrawRectangle(bluePen, new Rectangle((int)p3.posX, (int)p3.posY, 4, 4));

            img.Save(debugDir + "block_" + id + "_" + Guid.NewGuid().ToString() + ".jpg", ImageFormat.Jpeg);
            font.Dispose();
            redPen.Dispose(); greenPen.Dispose(); bluePen.Dispose(); redBrush.Dispose(); greenBrush.Dispose(); blueBrush.Dispose(); g1.Dispose(); img.Dispose();
        }

        /// <summary>
        /// Same scheme for two point lists, both drawn in red, with only the two green markers and
        /// a "block_twoline_" file prefix.
        /// </summary>
        public static void drawLineAndPoint(Bitmap back, List<POS> pointList1, List<POS> pointList2, POS p1, POS p2,  int id, string debugDir)
        {
           Bitmap img = new Bitmap(back);

            Graphics g1 = Graphics.FromImage(img);
            SolidBrush redBrush = new SolidBrush(Color.Red);
            Pen redPen = new Pen(redBrush);
            SolidBrush greenBrush = new SolidBrush(Color.Green);
            Pen greenPen = new Pen(greenBrush);

            for (int i = 0; i < pointList1.Count; i++)
            {
                POS p = pointList1[i];
                g1.DrawRectangle(redPen, new Rectangle((int)p.posX, (int)p.posY, 1, 1));
            }
            for (int i = 0; i < pointList2.Count; i++)
            {
                POS p = pointList2[i];
                g1.DrawRectangle(redPen, new Rectangle((int)p.posX, (int)p.posY, 1, 1));
            }

            g1.DrawRectangle(greenPen, new Rectangle((int)p1.posX, (int)p1.posY, 4, 4));
            g1.DrawRectangle(greenPen, new Rectangle((int)p2.posX, (int)p2.posY, 4, 4));
           
            img.Save(debugDir + "block_twoline_" + id + "_" + Guid.NewGuid().ToString() + ".jpg", ImageFormat.Jpeg);
            redPen.Dispose(); greenPen.Dispose(); redBrush.Dispose(); greenBrush.Dispose(); g1.Dispose(); img.Dispose();
        }

        //从最大点将黑块分割，分割成多个黑块
        public static List<List<POS>> splitBlockByMaxPoint(Bitmap backGround, Board board, List<POS> pointList, out List<POS> maxPointList, out List<POS> endPointList, int logId)
        {
            List<List<POS>> newBlockList = new List<List<POS>>();
            maxPointList = new List<POS>();
            endPointList = new List<POS>();
          
            // Blocks under 10 points come back whole with both out lists empty; this is one of the
            // exits that ends the recursion.
            if (pointList.Count < 10)
            {
                
                newBlockList.Add(pointList);
                return newBlockList;
            }

            // getMaxPoint overwrites this value before it is read.
            float maxDistance = 10000;
            endPointList = PointAnalysis.getEndPoint(board, pointList);

            // A chord needs two end points; with fewer, the block comes back whole, though
            // endPointList keeps whatever getEndPoint found.
            if (endPointList.Count < 2)
            {
                newBlockList.Add(pointList);
                return newBlockList;
            }

            int maxPointIndex;
            POS maxPoint = getMaxPoint(endPointList, pointList, out maxDistance, out maxPointIndex);
            maxPointList.Add(maxPoint);
            // Only the first two end points define the chord, and any others stay in endPointList.
            POS p1 = endPointList[0];
            POS p2 = endPointList[1];

            List<POS> r1 = new List<POS>();
            List<POS> r2 = new List<POS>();

            BlockAnalysis b = new BlockAnalysis(board);
           r1= b.getSubBlock_GridLine(board, p1, maxPoint);
           r2= b.getSubBlock_GridLine(board, p2, maxPoint);

            // A deviation of 5 or less counts as straight, so there is no recursion and sub-blocks
            // of 10 points or fewer are dropped. With r1 at 40 points and r2 at 8, only r1 is
            // returned; if both are small the result is empty.
            if (maxDistance <= 5)
            {
                if (r1.Count > 10)
                {
                    newBlockList.Add(r1);
                }

                if (r2.Count > 10)
                {
                    newBlockList.Add(r2);
                }
            }
            else
            {
                List<POS> PL1 ;
                List<POS> PL2 ;

                List<POS> EL1 ;
                List<POS> EL2 ;

                // The results of both halves are appended, so maxPointList gathers every split
                // point and endPointList gathers end points from every level, parent entries
                // first.
                List<List<POS>> r1_list = splitBlockByMaxPoint(backGround, board, r1, out PL1, out EL1, logId);
                List<List<POS>> r2_list = splitBlockByMaxPoint(backGround, board, r2, out PL2, out EL2, logId);

                maxPointList.AddRange(PL1);
                maxPointList.AddRange(PL2);

                endPointList.AddRange(EL1);
                endPointList.AddRange(EL2);

                newBlockList.AddRange(r1_list);
                newBlockList.AddRange(r2_list);
            }
            return newBlockList;
        }

        /// <summary>
        /// Scans all points; the strict comparison keeps the first of equal distances. An empty
        /// pointList returns endPointList[0] with distance -1 and index 0.
        /// </summary>
        static POS getMaxPoint(List<POS> endPointList, List<POS> pointList, out float maxDistance, out int index)
        {
            index = 0;
            POS lineP1 = endPointList[0];
            POS lineP2 = endPointList[1];
            maxDistance = -1;
            POS maxPoint = lineP1;
            for (int i = 0; i < pointList.Count; i++)
            {
                POS p = pointList[i];
                float d = QtMath.getDistance(lineP1, lineP2, p);
                if (d > maxDistance)
                {
                    maxPoint = p;
                    maxDistance = d;
                    index = i;
                }
            }
            return maxPoint;
        }
        
    }
}
