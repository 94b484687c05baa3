using System.Drawing;

namespace DllBasicStruct
{
    /// <summary>
    /// The black-and-white image that the blocks lie on: a pixel is black when its brightness is
    /// below 0.5.
    /// </summary>
    public class Board
    {
        public int width;
        public int height;
        bool[,] black;

        public Board(Bitmap img)
        {
            width = img.Width;
            height = img.Height;
            black = new bool[width, height];
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    black[x, y] = img.GetPixel(x, y).GetBrightness() < 0.5;
                }
            }
        }

        public bool isBlack(int x, int y)
        {
            return x >= 0 && y >= 0 && x < width && y < height && black[x, y];
        }
    }
}
