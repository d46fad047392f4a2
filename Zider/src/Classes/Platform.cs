namespace Zider.Classes
{
    /// <summary>
    /// Represents a block that a character can move horizontally through but not vertically through.
    /// </summary>
    public class Platform : Block
    {
        /// <summary>
        /// Instantiates a new instance of the Platform class.
        /// </summary>
        public Platform() : base()
        {

        }
    }
}
