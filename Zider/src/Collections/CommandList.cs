/*
 * Collects ICommand objects in a linked list, adding no members beyond its parameterless
 * constructor.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Zider.Components;
using Zider.Interfaces;

namespace Zider.Collections
{
    public class CommandList : LinkedList<ICommand>
    {
        public CommandList()
        {

        }
    }
}
