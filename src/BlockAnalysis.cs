using DllBasicStruct;
using System.Collections.Generic;
using System.Drawing;

namespace DllBlockAnalysis
{
    public class BlockAnalysis
    {
        public BlockAnalysis(Board board)
        {
        }

        /// <summary>
        /// The black pixels on the shortest 8-connected path of black pixels from `from` to `to`,
        /// both ends included, in that order; an empty list when no black path joins them.
        /// </summary>
        public List<POS> getSubBlock_GridLine(Board board, POS from, POS to)
        {
            List<POS> path = new List<POS>();
            Point start = new Point((int)to.posX, (int)to.posY);
            Point end = new Point((int)from.posX, (int)from.posY);
            bool[,] seen = new bool[board.width, board.height];
            Point[,] next = new Point[board.width, board.height];
            Queue<Point> queue = new Queue<Point>();
            if (board.isBlack(start.X, start.Y))
            {
                seen[start.X, start.Y] = true;
                queue.Enqueue(start);
            }

            // The search starts at `to`, so following next from `from` walks the path in order.
            while (queue.Count > 0)
            {
                Point p = queue.Dequeue();
                for (int dx = -1; dx <= 1; dx++)
                {
                    for (int dy = -1; dy <= 1; dy++)
                    {
                        int x = p.X + dx;
                        int y = p.Y + dy;
                        if (board.isBlack(x, y) && !seen[x, y])
                        {
                            seen[x, y] = true;
                            next[x, y] = p;
                            queue.Enqueue(new Point(x, y));
                        }
                    }
                }
            }

            if (!board.isBlack(end.X, end.Y) || !seen[end.X, end.Y])
            {
                return path;
            }
            Point q = end;
            path.Add(new POS(q.X, q.Y));
            while (q != start)
            {
                q = next[q.X, q.Y];
                path.Add(new POS(q.X, q.Y));
            }
            return path;
        }
    }
}
