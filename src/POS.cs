/*
 * Holds a pixel position as two floats; code that indexes pixels or cells casts these to int.
 */
namespace DllBasicStruct
{
    /// <summary>
    /// A pixel position.
    /// </summary>
    public class POS
    {
        public float posX;
        public float posY;

        public POS(float posX, float posY)
        {
            this.posX = posX;
            this.posY = posY;
        }
    }
}
