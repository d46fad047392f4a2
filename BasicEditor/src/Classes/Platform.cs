/*
 * A concrete block that adds nothing to the state it inherits from Block.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BasicEditor.Classes {
    public class Platform : Block {
        
        public Platform() {
        }
    }
}
