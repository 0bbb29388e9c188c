namespace Zalmera
{
    /// <summary>
    /// The saved place of one object with a SaveObject, found by its ID.
    /// </summary>
    public class Saver
    {
        public int ID;
        public float x;
        public float y;
    }
}
