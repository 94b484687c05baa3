/*
 * Tests the split, drawing, end-point, path and distance routines on 100x100 white images with
 * straight black segments drawn on them. Most tests build a Board from the bitmap and, where
 * needed, the same row-major black-pixel list that the program builds.
 */
using DllBasicStruct;
using DllBendLineManage;
using DllBlockAnalysis;
using DllMath;
using DllPointAnalysis;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Xunit;

public class BendLineManageTests
{
    /// <summary>
    /// Draws a right angle: a horizontal leg from (10,10) to (80,10), then a vertical leg down to
    /// (80,80). Each leg has 71 pixels and they share the corner, so 141 pixels in total.
    /// </summary>
    static readonly int[] bent = { 10, 10, 80, 10, 80, 80 };

    // A white 100x100 image with a black line through the corners (x, y, x, y, ...).
    static Bitmap draw(params int[] c)
    {
        Bitmap img = new Bitmap(100, 100);
        Graphics.FromImage(img).Clear(Color.White);
        // Each step moves x and y one pixel toward the next corner by sign, so segments are
        // horizontal, vertical or 45° until one axis matches. The loop stops before the corner,
        // which is then set explicitly.
        for (int i = 2; i < c.Length; i += 2)
        {
            for (int x = c[i - 2], y = c[i - 1]; x != c[i] || y != c[i + 1]; x += Math.Sign(c[i] - x), y += Math.Sign(c[i + 1] - y))
            {
                img.SetPixel(x, y, Color.Black);
            }
            img.SetPixel(c[i], c[i + 1], Color.Black);
        }
        return img;
    }

    static List<POS> blackPixels(Board board)
    {
        List<POS> pointList = new List<POS>();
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
        return pointList;
    }

    static bool has(List<POS> list, int x, int y)
    {
        return list.Exists(p => p.posX == x && p.posY == y);
    }

    static string tempDir()
    {
        // A fresh random folder per test keeps the file-count assertions from seeing other tests'
        // output.
        return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName + "/";
    }

    [Fact]
    public void splitsBentLineAtItsCorner()
    {
        Bitmap img = draw(bent);
        Board board = new Board(img);
        List<POS> maxPointList, endPointList;
        List<List<POS>> pieces = BendLineManage.splitBlockByMaxPoint(img, board, blackPixels(board), out maxPointList, out endPointList, 1);

        Assert.Equal(2, pieces.Count);
        // Both legs count the shared corner, so 71 + 71 = 142 points come from 141 pixels.
        Assert.All(pieces, piece => Assert.True(piece.Count == 71 && has(piece, 80, 10)));
        Assert.True(has(maxPointList, 80, 10));
        Assert.True(has(endPointList, 10, 10) && has(endPointList, 80, 80));
    }

    [Fact]
    public void splitReturnsSmallBlobAndRingWhole()
    {
        // A six-pixel straight line and a closed square; each is expected back whole as the very
        // same list instance, with no cut points.
        foreach (Bitmap img in new[] { draw(10, 10, 15, 10), draw(10, 10, 30, 10, 30, 30, 10, 30, 10, 10) })
        {
            Board board = new Board(img);
            List<POS> pointList = blackPixels(board);
            List<POS> maxPointList, endPointList;
            List<List<POS>> pieces = BendLineManage.splitBlockByMaxPoint(img, board, pointList, out maxPointList, out endPointList, 1);

            Assert.Same(pointList, Assert.Single(pieces));
            Assert.Empty(maxPointList);
        }
    }

    [Fact]
    public void drawsBlockWithThreePoints()
    {
        string dir = tempDir();
        Bitmap img = draw(bent);
        BendLineManage.drawLineAndPoint(img, blackPixels(new Board(img)), new POS(10, 10), new POS(80, 80), new POS(80, 10), 7, 49.5f, dir);
        Assert.Single(Directory.GetFiles(dir, "block_7_*.jpg"));
    }

    [Fact]
    public void drawsTwoLines()
    {
        string dir = tempDir();
        Bitmap img = draw(bent);
        List<POS> line = blackPixels(new Board(img));
        // In row order, the first 71 entries are row y=10, so the range 0..69 is the horizontal
        // leg without the corner, and the next 71 are the corner plus the vertical leg.
        BendLineManage.drawLineAndPoint(img, line.GetRange(0, 70), line.GetRange(70, 71), new POS(80, 10), new POS(10, 10), 8, dir);
        Assert.Single(Directory.GetFiles(dir, "block_twoline_8_*.jpg"));
    }

    [Fact]
    public void getEndPointFindsOnlyTheTips()
    {
        Board board = new Board(draw(bent));
        List<POS> ends = PointAnalysis.getEndPoint(board, blackPixels(board));
        Assert.True(ends.Count == 2 && has(ends, 10, 10) && has(ends, 80, 80));
    }

    [Fact]
    public void getSubBlockFollowsTheLineOrReturnsEmpty()
    {
        Board board = new Board(draw(bent));
        BlockAnalysis b = new BlockAnalysis(board);
        // Path from (80,80) up to (80,10) along the vertical leg: 71 pixels, starting at y=80.
        List<POS> path = b.getSubBlock_GridLine(board, new POS(80, 80), new POS(80, 10));

        Assert.True(path.Count == 71 && path[0].posY == 80 && path[70].posY == 10);
        // (50,50) is white, so no black path reaches it and the result is empty.
        Assert.Empty(b.getSubBlock_GridLine(board, new POS(10, 10), new POS(50, 50)));
    }

    [Fact]
    public void getDistanceIsPerpendicular()
    {
        // The line is y=x, so |4·2 − 4·4| / √32 = 8/5.657 ≈ 1.414, checked to 3 decimal places.
        Assert.Equal(1.414f, QtMath.getDistance(new POS(0, 0), new POS(4, 4), new POS(4, 2)), 3);
    }
}
