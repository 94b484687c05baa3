/*
 * Loads the image named by the first argument and creates the output folder named by the second.
 * It gathers every black pixel into one list and hands that list to splitBlockByMaxPoint, which
 * returns the pieces and fills the cut-point and end-point lists. Those results are printed. When
 * there are enough points, it measures how far the first cut point lies from the line through the
 * first two end points, and passes everything to both drawLineAndPoint overloads, which write into
 * the output folder.
 */
using DllBasicStruct;
using DllBendLineManage;
using DllMath;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

class Program
{
    static void Main(string[] args)
    {
        Bitmap img = new Bitmap(args[0]);
        Directory.CreateDirectory(args[1]);
        Board board = new Board(img);
        List<POS> pointList = new List<POS>();
        // Rows are the outer loop, so the list runs top to bottom and left to right within each
        // row; the tests build their lists in the same order.
        for (int y = 0; y < board.height; y++)
        {
            for (int x = 0; x < board.width; x++)
            {
                if (board.isBlack(x, y))
                {
                    pointList.Add(new POS(x, y));
                }
            }
        }

        List<POS> maxPointList, endPointList;
        List<List<POS>> pieces = BendLineManage.splitBlockByMaxPoint(img, board, pointList, out maxPointList, out endPointList, 0);
        foreach (List<POS> piece in pieces)
        {
            Console.WriteLine("piece: " + piece.Count + " points" + (piece.Count > 0 ? ", " + show(piece[0]) + " to " + show(piece[piece.Count - 1]) : ""));
        }
        Console.WriteLine("cut points: " + string.Join(" ", maxPointList.ConvertAll(show)));
        Console.WriteLine("end points: " + string.Join(" ", endPointList.ConvertAll(show)));

        // Guards the indexing below: an empty end-point or cut-point list would otherwise throw.
        if (endPointList.Count >= 2 && maxPointList.Count >= 1)
        {
            // For the bent test line, with ends (10,10) and (80,80) and cut (80,10), this is 70/√2
            // ≈ 49.5.
            float distance = QtMath.getDistance(endPointList[0], endPointList[1], maxPointList[0]);
            BendLineManage.drawLineAndPoint(img, pointList, endPointList[0], endPointList[1], maxPointList[0], 0, distance, args[1]);
            // The two-line overload reads pieces[0] and pieces[1], so it needs at least two
            // pieces.
            if (pieces.Count >= 2)
            {
                BendLineManage.drawLineAndPoint(img, pieces[0], pieces[1], maxPointList[0], endPointList[0], 1, args[1]);
            }
        }
    }

    static string show(POS p)
    {
        return "(" + p.posX + "," + p.posY + ")";
    }
}
